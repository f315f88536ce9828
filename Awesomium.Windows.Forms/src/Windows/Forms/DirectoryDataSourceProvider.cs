using System;
using System.ComponentModel;
using Awesomium.Core;
using Awesomium.Core.Data;
namespace Awesomium.Windows.Forms
{
	/// <summary>
	/// Represents a <see cref="System.Windows.Forms.DataSourceProvider"/> 
	/// that provides a <see cref="Awesomium.Core.Data.DirectoryDataSource"/> instance.
	/// </summary>
	[Description("Represents a DataSourceProvider that provides a DirectoryDataSource instance.")]
	[DefaultProperty("Directory")]
	[DefaultBindingProperty("Directory")]
	public class DirectoryDataSourceProvider : 
		DataSourceProvider
	{
		/// <summary>
		/// Inherited.
		/// </summary>
		protected override Awesomium.Core.Data.DataSource GetDataSource()
		{		
			// An empty or whitespace-only Directory falls back to the process's current working
			// directory, resolved to an absolute path at the moment the data source is built.
			string directory = String.IsNullOrWhiteSpace(Directory) ? System.IO.Path.GetFullPath(".") : Directory;
			// A MaximumSize of 0 selects the constructor without a size, which is the only case
			// where IsInMemory on this provider is false.
			DirectoryDataSource dataSource = (MaximumSize == 0) ?
						new DirectoryDataSource(directory)
						: new DirectoryDataSource(directory, MaximumSize);
			
			
			// Preloading only applies to an in-memory cache, so a data source that reads from disk
			// is returned without it.
			if (!dataSource.IsInMemory)
				return dataSource;
			
			// IgnoreExtensions is split on commas with '.' passed as well, so "exe,dll" and
			// ".exe,.dll" name the same extensions; an empty or whitespace value ignores nothing.
			if (Preload)
				dataSource.Preload(String.IsNullOrWhiteSpace(IgnoreExtensions) ? 
					Utilities.EmptyStrings 
					: Utilities.GetListFromCommaSeparatedString(IgnoreExtensions, '.'));
			
			// When Preload is false, resources are only cached as they are requested.
			return dataSource;
		}
		
		/// <summary>
		/// Gets or sets the directory this data source will load resources from.
		/// </summary>
		[DefaultValue(null)]
		[Category("General")]
		[Description("Gets or sets the directory this data source will load resources from.")]
		[Editor("System.Windows.Forms.Design.FolderNameEditor, System.Design", 
			typeof(System.Drawing.Design.UITypeEditor))]
		public string Directory { get; set; }
		
		/// <summary>
		/// Gets or sets a comma-separated string representing extensions of files that 
		/// should be ignored in the specified <see cref="Directory" />.
		/// </summary>		
		[DefaultValue("exe,dll")]
		[Category("General")]
		[Description("Gets or sets a comma-separated string representing extensions of files " 
		             + "that should be ignored in the specified Directory.")]
		public string IgnoreExtensions { get; set; }
		
		/// <summary>
		/// Gets the maximum size of memory in bytes that this DirectoryDataSource instance
		/// should use to cache resources in memory. Specify 0, to prevent caching resources 
		/// in-memory.
		/// </summary>
		[DefaultValue(typeof(uint), "0")]
		[Category("General")]
		[Description("Gets the maximum size of memory in bytes that this " 
		             + "DirectoryDataSource instance " 
		             + "should use to cache resources in memory. Specify 0, " +
		             "to prevent caching resources in-memory.")]
		public uint MaximumSize { get; set; }
		
		/// <summary>
		/// Gets or sets if resources from the <see cref="Directory" /> and its subdirectories,
		/// should be pre-loaded to memory.
		/// </summary>
		[DefaultValue(false)]
		[Category("General")]
		[Description("Gets or sets if resources from the Directory and its subdirectories, " 
		             + "should be pre-loaded to memory.")]
		public bool Preload { get; set; }

		/// <summary>
		/// Gets if resources are cached in memory.
		/// </summary>
		[Browsable(false)]
		public bool IsInMemory { get { return MaximumSize != 0; } }
	}
}
