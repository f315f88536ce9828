namespace Awesomium.Core
{
    /// <summary>
    /// A class that represents a Javascript "JSON" object. Implements <see cref="T:Awesomium.Core.JSObject" />.
    /// </summary>
    /// <remarks>
    /// This class represents Javascript's "JSON Object" object and inherits all the 
    /// properties and methods of the class <see cref="T:Awesomium.Core.JSObject" />.
    /// </remarks>
    internal sealed class JSONObject : JSObject
    {
        /// <summary>
        /// Reserved internal property. Setting or removing it through this object is silently
        /// ignored.
        /// </summary>
        internal const string OSM_JSON = "osmJSON";

        /// <summary>
        /// The names of the properties written through this object, in the order they were first
        /// written.
        /// </summary>
        private readonly System.Collections.Generic.List<string> orderedKeys = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Gets the names of the properties of this object in the order they were first written.
        /// The array is a copy, so properties may be written while it is enumerated.
        /// </summary>
        internal string[] OrderedKeys
        {
            get { return orderedKeys.ToArray(); }
        }

        /// <summary>
        /// Gets the number of properties of this object.
        /// </summary>
        internal int Count
        {
            get { return orderedKeys.Count; }
        }

        private void AddKey(string name)
        {
            if (!orderedKeys.Contains(name))
                orderedKeys.Add(name);
        }

        public override void RemoveProperty(string name)
        {
            // Removal of the reserved property is dropped without an error.
            if (name == OSM_JSON)
                return;

            base.RemoveProperty(name);
            orderedKeys.Remove(name);
        }

        internal void Add(string key, object value)
        {
            JSValue jsValue = JSObject.GetJSValue(value, null, null);

            // Sets the property synchronously with no descriptor. Because the base indexer is used
            // directly, the reserved-name guard is skipped, so a caller can write the reserved key
            // through this method.
            base[key, false, null] = jsValue;
            AddKey(key);
        }

        [System.Runtime.CompilerServices.IndexerName("Property")]
        public override JSValue this[string propertyName, bool setAsynchronously, JSPropertyDescriptor descriptor]
        {
            get
            {
                return base[propertyName, setAsynchronously, descriptor];
            }
            set
            {
                // Writes to the reserved property are dropped without an error. Reads still pass
                // through.
                if (propertyName == OSM_JSON)
                    return;

                base[propertyName, setAsynchronously, descriptor] = value;
                AddKey(propertyName);
            }
        }

        public JSONObject()
        {
        }
    }
}
