// Stand-in for the Unity engine: the UI components and their events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call)
        {
            listeners += call;
        }

        public void Invoke(T0 arg0)
        {
            listeners?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// A plain field; setting it raises no event, unlike Unity's Toggle.isOn.
        /// </summary>
        public bool isOn;
    }

    public class Dropdown : MonoBehaviour
    {
        public List<string> options = new List<string>();
        /// <summary>
        /// A plain field: it is not clamped to the options and raises no event, unlike Unity's
        /// Dropdown.value.
        /// </summary>
        public int value;

        public void ClearOptions()
        {
            options.Clear();
        }

        public void AddOptions(List<string> options)
        {
            this.options.AddRange(options);
        }
    }

    public class InputField : MonoBehaviour
    {
        public enum ContentType
        {
            Standard,
            Password
        }

        private string textValue = "";

        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public ContentType contentType { get; set; }
        public int caretPosition { get; set; }
        public string shownText { get; private set; } = "";

        public string text
        {
            get => textValue;
            set
            {
                if (textValue == value)
                {
                    return;
                }
                textValue = value ?? "";
                ForceLabelUpdate();
                onValueChanged.Invoke(textValue);
            }
        }

        public void ForceLabelUpdate()
        {
            shownText = contentType == ContentType.Password ? new string('*', textValue.Length) : textValue;
        }
    }
}
