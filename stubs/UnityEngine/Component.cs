// Stand-in for Unity's Component and Behaviour: what every component reaches through its
// GameObject, plus the lifecycle state the host keeps (woken, enabled, started).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;
        internal bool awoken;
        internal bool enabledCalled;
        internal bool started;

        public GameObject gameObject => gameObjectField;

        public Transform transform => gameObjectField?.transform;

        public override string name
        {
            get { return (object)gameObjectField != null ? gameObjectField.name : base.name; }
            set
            {
                if ((object)gameObjectField != null)
                {
                    gameObjectField.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return gameObjectField.tag; }
            // Any string is stored as the tag here; Unity throws for a tag not defined in its tag
            // manager.
            set { gameObjectField.tag = value; }
        }

        internal virtual bool NeedsRectTransform => false;

        // An engine component's own reaction to becoming enabled (scripts get OnEnable).
        internal virtual void EngineEnable()
        {
        }

        public T GetComponent<T>() => gameObjectField.GetComponent<T>();

        public T[] GetComponents<T>() => gameObjectField.GetComponents<T>();

        public T GetComponentInParent<T>() => gameObjectField.GetComponentInParent<T>();

        public T GetComponentInChildren<T>() => gameObjectField.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null) => gameObjectField.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        // Disabling stops Update and sends OnDisable; enabling sends OnEnable.
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField != value)
                {
                    enabledField = value;
                    Host.RefreshComponent(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledField && gameObjectField != null && gameObjectField.activeInHierarchy && !gameObjectField.IsAsset;
    }
}
