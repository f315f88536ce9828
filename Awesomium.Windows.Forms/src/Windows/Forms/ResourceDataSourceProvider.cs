using System;
using System.ComponentModel;
using Awesomium.Core;
using Awesomium.Core.Data;
using System.Reflection;
using System.IO;
using System.Drawing.Design;

namespace Awesomium.Windows.Forms
{
	/// <summary>
	/// Represents a <see cref="System.Windows.Forms.DataSourceProvider"/> 
	/// that provides a <see cref="Awesomium.Core.Data.ResourceDataSource"/> instance.
	/// </summary>
	[DefaultBindingProperty("Assembly")]
	[Description("Represents a DataSourceProvider that provides a ResourceDataSource instance.")]
	[DefaultProperty("Type")]
	public class ResourceDataSourceProvider : 
		DataSourceProvider
	{
		/// <summary>
		/// The path as the designer set it; relative paths are kept here but not checked as
		/// assemblies.
		/// </summary>
		private string _assemblyPath;
		/// <summary>
		/// The assembly loaded from _assemblyPath, or null when no path is set.
		/// </summary>
		private System.Reflection.Assembly _assembly;

		/// <summary>
		/// Inherited.
		/// </summary>
		protected override Awesomium.Core.Data.DataSource GetDataSource()
		{
			// With no assembly set, the data source is built from Type alone.
			if (_assembly != null)
				return new Awesomium.Core.Data.ResourceDataSource(Type, _assembly);
			return new Awesomium.Core.Data.ResourceDataSource(Type);
		}		
		
		/// <summary>
		/// Gets or sets the type of application resources that this <see cref="ResourceDataSource" />
		/// looks for.
		/// </summary>
		[DefaultValue(typeof(Awesomium.Core.Data.ResourceType), "Embedded")]
		[Category("Common")]
		[Description("Gets or sets the type of application resources that this"+ 
		             " ResourceDataSource looks for.")]
		public Awesomium.Core.Data.ResourceType Type { get; set; }
		
		/// <summary>
		/// Gets or sets the path to the assembly that contains the resources.
		/// </summary>
		[Editor("System.Windows.Forms.Design.FileNameEditor, System.Design", 
			typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue(null)]
		[Description("Gets or sets the path to the assembly that contains the resources.")]
		public string Assembly
		{
			get
			{
				return _assemblyPath;
			}
			
			set
			{
				// An unchanged value returns early, so the same path does not trigger a second
				// load.
				if (_assemblyPath == value) return;
				
				// Only rooted paths are checked as managed assemblies; an invalid one throws
				// before any field changes.
				if (!String.IsNullOrEmpty(value) && Path.IsPathRooted(value))
				{
					const string errorMsg = "Not a valid managed assembly";
				    if (!Utilities.IsDotNetAssembly(value))
						throw new ArgumentException(errorMsg);
				}
				
				// Clearing the path also clears the assembly, so GetDataSource takes the Type-only
				// branch.
				if (String.IsNullOrEmpty(value))
				{
					_assemblyPath = value;
					_assembly = null;
					return;
				}
				
				// The load can throw for a missing or unloadable file; the path is kept only once
				// its assembly is loaded, so both stay as they were.
				_assembly = System.Reflection.Assembly.LoadFrom(value);
				_assemblyPath = value;
			}
		}
	}
}
