using System;

namespace Awesomium.ComponentModel
{
    /// <summary>
    /// The designer is named by an assembly-qualified type name string, so this assembly needs no
    /// compile-time reference to System.Design.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    internal class DynamicDesignerAttribute : Attribute
    {
        #region Public Static Fields

        public const string ComponentDesignerType = "System.ComponentModel.Design.ComponentDesigner, System.Design";
        public const string ControlDesignerType = "System.Windows.Forms.Design.ControlDesigner, System.Design";
        /// <summary>
        /// Shared instances, built in the type initializer. The fields are not readonly, so any
        /// code in the assembly can replace them.
        /// </summary>
        public static DynamicDesignerAttribute ComponentDesigner;
        public static DynamicDesignerAttribute ControlDesigner;

        #endregion Public Static Fields

        #region Private Fields

        private string designerType;

        #endregion Private Fields

        #region Type Initializer

        /// <summary>
        /// These literals repeat the constants above; change them together or the shared instances
        /// will name a different designer than the constants.
        /// </summary>
        static DynamicDesignerAttribute()
        {
            ControlDesigner = new DynamicDesignerAttribute("System.Windows.Forms.Design.ControlDesigner, System.Design");
            ComponentDesigner = new DynamicDesignerAttribute("System.ComponentModel.Design.ComponentDesigner, System.Design");
        }

        #endregion Type Initializer

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicDesignerAttribute"/> class. 
        /// </summary>
        /// <param name="designerType">
        /// Represents the fully qualified name of the designer class to 
        /// use when defining a user interface (UI) or behavior for a class at design time.
        /// </param>
        public DynamicDesignerAttribute(string designerType)
        {
            // Stored as given, with no check that the name resolves to a type.
            this.designerType = designerType;
        }

        #endregion Public Constructors

        #region Public Properties

        public string DesignerType
        {
            get { return designerType; }
        }

        #endregion Public Properties
    }
}
