// Stand-in for UniRx (Reactive Extensions for Unity): reactive properties, Subscribe, SubscribeToText and
// Observable.Timer, the members the game calls. Everything runs on the engine's one thread; the timer waits on
// simulated time in a coroutine of a hidden dispatcher object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UniRx
{
    public interface IReactiveProperty<T> : IObservable<T>
    {
        T Value { get; set; }
    }

    public class ReactiveProperty<T> : IReactiveProperty<T>
    {
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        T value;

        public ReactiveProperty()
        {
        }

        public ReactiveProperty(T initialValue)
        {
            value = initialValue;
        }

        // Setting the value it already has notifies nobody.
        public T Value
        {
            get
            {
                return value;
            }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    return;
                }
                this.value = value;
                foreach (IObserver<T> observer in observers.ToArray())
                {
                    observer.OnNext(value);
                }
            }
        }

        // A subscriber gets the current value at once, then each change.
        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            observer.OnNext(value);
            return new Subscription(() => observers.Remove(observer));
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }
    }

    public static class UnityUIComponentExtensions
    {
        public static IDisposable SubscribeToText<T>(this IObservable<T> source, Text text)
        {
            return source.Subscribe(x => text.text = x.ToString());
        }
    }

    public static class Observable
    {
        static MainThreadDispatcher dispatcher;

        // Sends 0 once dueTime of simulated time has passed, then completes.
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return new TimerObservable((float)dueTime.TotalSeconds);
        }

        class TimerObservable : IObservable<long>
        {
            readonly float seconds;

            public TimerObservable(float seconds)
            {
                this.seconds = seconds;
            }

            public IDisposable Subscribe(IObserver<long> observer)
            {
                if (dispatcher == null)
                {
                    dispatcher = new GameObject("MainThreadDispatcher").AddComponent<MainThreadDispatcher>();
                }
                Subscription subscription = new Subscription(null);
                dispatcher.StartCoroutine(Fire(observer, subscription));
                return subscription;
            }

            IEnumerator Fire(IObserver<long> observer, Subscription subscription)
            {
                yield return new WaitForSeconds(seconds);
                if (!subscription.disposed)
                {
                    observer.OnNext(0);
                    observer.OnCompleted();
                }
            }
        }
    }

    class MainThreadDispatcher : MonoBehaviour
    {
    }

    class ActionObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;

        public ActionObserver(Action<T> onNext)
        {
            this.onNext = onNext;
        }

        public void OnNext(T value)
        {
            onNext(value);
        }

        public void OnError(Exception error)
        {
            throw error;
        }

        public void OnCompleted()
        {
        }
    }

    class Subscription : IDisposable
    {
        readonly Action onDispose;
        public bool disposed;

        public Subscription(Action onDispose)
        {
            this.onDispose = onDispose;
        }

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                if (onDispose != null)
                {
                    onDispose();
                }
            }
        }
    }
}
