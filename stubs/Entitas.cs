// Stand-in for Entitas, the entity component system: entities with components by index, contexts, groups and
// AllOf matchers, the members the game and its generated code (src/Generated) use. A group raises
// OnEntityUpdated when a component that its matcher names is replaced on a matching entity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IComponent
    {
    }

    public interface IEntity
    {
        event Action<IEntity, int, IComponent, IComponent> OnComponentReplaced;

        bool HasComponents(int[] indices);
    }

    public class Entity : IEntity
    {
        readonly Dictionary<int, IComponent> components = new Dictionary<int, IComponent>();

        public event Action<IEntity, int, IComponent, IComponent> OnComponentReplaced;

        public bool HasComponent(int index)
        {
            return components.ContainsKey(index);
        }

        public bool HasComponents(int[] indices)
        {
            return indices.All(components.ContainsKey);
        }

        public IComponent GetComponent(int index)
        {
            IComponent component;
            if (!components.TryGetValue(index, out component))
            {
                // Entitas throws its own EntityDoesNotHaveComponentException here, and
                // EntityAlreadyHasComponentException when adding twice; this stub throws
                // InvalidOperationException in both cases.
                throw new InvalidOperationException("The entity has no component with index " + index);
            }
            return component;
        }

        public void AddComponent(int index, IComponent component)
        {
            if (HasComponent(index))
            {
                throw new InvalidOperationException("The entity already has a " + component.GetType().Name);
            }
            // Adding and removing raise no event in this stub, so no group hears of them; in
            // Entitas the context is told of each add and remove.
            components[index] = component;
        }

        // Replacing a component the entity lacks adds it.
        public void ReplaceComponent(int index, IComponent component)
        {
            IComponent previous;
            if (!components.TryGetValue(index, out previous))
            {
                AddComponent(index, component);
                return;
            }
            components[index] = component;
            if (OnComponentReplaced != null)
            {
                OnComponentReplaced(this, index, previous, component);
            }
        }

        public void RemoveComponent(int index)
        {
            if (!components.Remove(index))
            {
                throw new InvalidOperationException("The entity has no component with index " + index);
            }
        }
    }

    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) where TEntity : class, IEntity;

    public interface IGroup<TEntity> where TEntity : class, IEntity
    {
        event GroupUpdated<TEntity> OnEntityUpdated;
    }

    class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity
    {
        readonly IMatcher<TEntity> matcher;

        public event GroupUpdated<TEntity> OnEntityUpdated;

        public Group(IMatcher<TEntity> matcher)
        {
            this.matcher = matcher;
        }

        public void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            // A group here keeps no list of its entities and raises only this event; in Entitas a
            // group also collects the matching entities and raises OnEntityAdded and
            // OnEntityRemoved as they come and go.
            if (OnEntityUpdated != null && matcher.indices.Contains(index) && matcher.Matches(entity))
            {
                OnEntityUpdated(this, entity, index, previousComponent, newComponent);
            }
        }
    }

    public class Context<TEntity> where TEntity : class, IEntity, new()
    {
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();

        public TEntity CreateEntity()
        {
            TEntity entity = new TEntity();
            entity.OnComponentReplaced += (e, index, previousComponent, newComponent) =>
            {
                foreach (Group<TEntity> group in groups.Values.ToArray())
                {
                    group.UpdateEntity((TEntity)e, index, previousComponent, newComponent);
                }
            };
            return entity;
        }

        // Equal matchers share one group.
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            Group<TEntity> group;
            if (!groups.TryGetValue(matcher, out group))
            {
                group = new Group<TEntity>(matcher);
                groups.Add(matcher, group);
            }
            return group;
        }
    }

    public interface IMatcher<TEntity> where TEntity : class, IEntity
    {
        int[] indices { get; }

        bool Matches(TEntity entity);
    }

    public interface IAllOfMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity
    {
    }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity
    {
        public int[] indices { get; private set; }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices)
        {
            return new Matcher<TEntity> { indices = indices.Distinct().OrderBy(i => i).ToArray() };
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers)
        {
            return AllOf(matchers.SelectMany(matcher => matcher.indices).ToArray());
        }

        public bool Matches(TEntity entity)
        {
            return entity.HasComponents(indices);
        }

        public override bool Equals(object obj)
        {
            Matcher<TEntity> other = obj as Matcher<TEntity>;
            return other != null && indices.SequenceEqual(other.indices);
        }

        public override int GetHashCode()
        {
            return indices.Aggregate(17, (hash, index) => hash * 31 + index);
        }
    }
}
