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

        public override void RemoveProperty(string name)
        {
            // Removal of the reserved property is dropped without an error.
            if (name == OSM_JSON)
                return;

            base.RemoveProperty(name);
        }

        internal void Add(string key, object value)
        {
            JSValue jsValue = JSObject.GetJSValue(value, null, null);

            // Sets the property synchronously with no descriptor. Because the base indexer is used
            // directly, the reserved-name guard is skipped, so a caller can write the reserved key
            // through this method.
            base[key, false, null] = jsValue;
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
            }
        }

        public JSONObject()
        {
        }
    }
}
