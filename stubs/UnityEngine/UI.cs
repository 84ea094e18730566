// Stand-in for Unity's UI and events (UnityEngine.UI Text, Image, Button; UnityEngine.Events
// UnityEvent, UnityAction): plain values, and a click list that a layout can fill.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        /// <summary>The calls set in a layout (Unity's persistent calls): a component, a method, an argument.</summary>
        internal List<KeyValuePair<Component, string>> persistent = new List<KeyValuePair<Component, string>>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach (var call in persistent.ToArray()) Call(call.Key, call.Value);
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }

        /// <summary>"method" or "method(argument)".</summary>
        static void Call(Component target, string call)
        {
            string name = call, arg = null;
            int open = call.IndexOf('(');
            if (open >= 0)
            {
                name = call.Substring(0, open);
                arg = call.Substring(open + 1, call.Length - open - 2);
            }
            MethodInfo m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ParameterInfo[] ps = m.GetParameters();
            try
            {
                m.Invoke(target, ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType) });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;

        internal override void CopyFrom(Component source, Func<object, object> remap) { raycastTarget = ((Graphic)source).raycastTarget; }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            base.CopyFrom(source, remap);
            text = ((Text)source).text;
        }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            base.CopyFrom(source, remap);
            fillAmount = ((Image)source).fillAmount;
        }
    }

    /// <summary>
    /// Here a button is a plain Behaviour with no interactable flag, so nothing holds back its
    /// click list; Unity's Button is a Selectable and ignores clicks while it is not interactable.
    /// </summary>
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            foreach (var call in ((Button)source).onClick.persistent)
                onClick.persistent.Add(new KeyValuePair<Component, string>((Component)remap(call.Key), call.Value));
        }
    }
}
