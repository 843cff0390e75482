using System;
using System.Collections.Generic;
using UnityEngine;

namespace HW.UI
{
    public enum UIType
    {
        Normal,
        PopUp
    }

    public enum UIMode
    {
        DoNothing
    }

    public enum UICollider
    {
        None
    }

    /// <summary>
    /// A page's data: rebuilt before every show, cleared when the page closes.
    /// </summary>
    public abstract class UIDate
    {
        public virtual void Reflesh()
        {
        }

        public virtual void ClearDate()
        {
        }
    }

    /// <summary>
    /// A page whose view is the prefab at uiPath. There is one page per type; its view is made on the first show,
    /// and made again when the old one was destroyed (a new scene).
    /// </summary>
    public abstract class TTUIPage
    {
        static Dictionary<Type, TTUIPage> pages = new Dictionary<Type, TTUIPage>();

        public string uiPath;
        public UIDate uiDate;
        public object _data;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// The kind, mode and collider only choose how pages are layered; every page here is one view shown on its
        /// own, so they are not kept.
        /// </summary>
        protected TTUIPage(UIType type, UIMode mode, UICollider col)
        {
        }

        public virtual void Awake(GameObject go)
        {
        }

        public virtual void Active()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void Refresh()
        {
        }

        /// <summary>
        /// The object named name anywhere under the page's view, or null.
        /// </summary>
        public GameObject Find(string name)
        {
            return Find(gameObject, name);
        }

        public GameObject Find(GameObject parent, string name)
        {
            foreach (Transform child in parent.transform)
            {
                if (child.name == name) return child.gameObject;
                GameObject found = Find(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        public static void ShowPage<T>() where T : TTUIPage, new()
        {
            ShowPage<T>(null);
        }

        public static void ShowPage<T>(object pageData) where T : TTUIPage, new()
        {
            TTUIPage page;
            if (!pages.TryGetValue(typeof(T), out page))
            {
                page = new T();
                pages.Add(typeof(T), page);
            }
            if (page.gameObject == null)
            {
                page.gameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(page.uiPath));
                page.transform = page.gameObject.transform;
                page.Awake(page.gameObject);
            }
            page._data = pageData;
            if (page.uiDate != null) page.uiDate.Reflesh();
            page.Active();
            page.Refresh();
        }

        /// <summary>
        /// Closing a page that was never shown does nothing.
        /// </summary>
        public static void ClosePage<T>() where T : TTUIPage
        {
            TTUIPage page;
            if (!pages.TryGetValue(typeof(T), out page)) return;
            page.Hide();
            if (page.uiDate != null) page.uiDate.ClearDate();
        }
    }
}
