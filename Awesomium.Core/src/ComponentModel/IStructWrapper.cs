namespace Awesomium.ComponentModel {
    using System;

    /// <summary>
    /// A reference-type wrapper around a struct value, for property editors; reports the type of
    /// the wrapped value.
    /// </summary>
    interface IStructWrapper {
        /// <summary>
        /// Gets the type of the wrapped struct.
        /// </summary>
        Type ValueType { get; }
    }
}
