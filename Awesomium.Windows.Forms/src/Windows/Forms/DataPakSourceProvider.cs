/*
 * Builds a DataPakSource for the base provider, either from one PAK file or from a directory of
 * files. The fields are set through properties in any order and read only when GetDataSource runs,
 * so the mode is chosen at that moment. PakPath wins whenever both PakPath and Directory are set.
 * Only PakPath is shown in the designer and persisted.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Awesomium.Core;
using Awesomium.Core.Data;

namespace Awesomium.Windows.Forms {

    [Description("Represents a DataSourceProvider that provides a DataPakSource instance.")]
    [DefaultProperty("PakPath"), DefaultBindingProperty("PakPath")]
    public class DataPakSourceProvider : DataSourceProvider {
        string pakPath;
        string directory;
        /// <summary>
        /// Used only in directory mode, where it is passed to DataPakSource.FromDirectory.
        /// </summary>
        bool useExistingPakFile;
        string ignoreExtensions;

        [SuppressMessage("Microsoft.Design", "CA1062")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override DataSource GetDataSource() {
            // Otherwise IgnoreExtensions is split on commas with empty entries dropped and no
            // trimming, so ".js,,.css" gives ".js" and ".css", while ".js, .css" keeps the space
            // in " .css". A null list becomes empty, and with neither path set the result is null.
            if (!string.IsNullOrEmpty(this.pakPath)) return new DataPakSource(this.pakPath);
            else if (!string.IsNullOrEmpty(this.directory)) return DataPakSource.FromDirectory(this.directory, this.useExistingPakFile, (this.ignoreExtensions ?? string.Empty).Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries));
            else return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetOption(string value) {
            if (!string.IsNullOrEmpty(value) && !string.IsNullOrEmpty(this.pakPath)) throw new ArgumentException("You can either set the PakPath property, or the Directory, UseExistingPakFile and IgnoreExtensions properties.");
        }

        [SuppressMessage("Microsoft.Design", "CA1044", Justification = "That won't work - if you don't actually specify any other members, the file instances won't persist either.")]
        [Editor("System.Windows.Forms.Design.FileNameEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(null), Category("General"), Description("Gets or sets the path to the PAK file used to load resources from.")]
        public string PakPath {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.pakPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.pakPath = value; }
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so directory mode has to
        /// be set up in code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Directory {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.directory; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.directory = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseExistingPakFile {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.useExistingPakFile; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.useExistingPakFile = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string IgnoreExtensions {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.ignoreExtensions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.ignoreExtensions = value; }
        }
        
    }

}
