/*
 * Looks up localized message strings and bitmap images by name, loading each from disk on first
 * use and keeping it in a static cache for the life of the process. GetMessage and GetImage are
 * the public entry points, and each takes its own lock. Each then calls a loader that searches the
 * directories from GetCatalogPaths or GetGraphicPaths and stops at the first existing file.
 * Message catalogs are parsed by VSDICatalog.Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Reflection;
using com.quavanex.alsavel.codegen.Infra.Tools;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces
{
	public static class VSDGlobalResourceHandler
	{
		private static object _messageLocker;
		private static object _imageLocker;
		
		static VSDGlobalResourceHandler()
		{
			_messageLocker = new object ();
			_imageLocker = new object ();
		}
		
		/// <summary>
		/// Only successful loads are cached; a name whose file was found in no directory is
		/// searched for again on every call.
		/// </summary>
		private static readonly Dictionary<string, IDictionary<string, string>> _catalogsByName = new Dictionary<string, IDictionary<string, string>>();
		private static readonly Dictionary<string, Bitmap> _imagesByName = new Dictionary<string, Bitmap>();
		
		private static IDictionary<string, string> LoadCatalog (string iCatalogName)
		{
			IDictionary<string, string> catalog = null;
			
			if (_catalogsByName.Keys.Contains(iCatalogName))
			{
				catalog = _catalogsByName[iCatalogName];
			}
			else
			{
				string[] catalogPaths = GetCatalogPaths();
				
				foreach (string catalogPath in catalogPaths)
				{
					String catalogFilename = Path.Combine(catalogPath, iCatalogName + ".CATNls");

					if (File.Exists(catalogFilename))
					{
						// If Load throws, nothing is cached and the exception reaches GetMessage,
						// which turns it into a null result.
						catalog = VSDICatalog.Load(catalogFilename);
						_catalogsByName[iCatalogName] = catalog;
						break;
					}
				}
			}
			
			return catalog;
		}
		
		private static Bitmap LoadBitmap (string iImageName)
		{
			Bitmap bitmap = null;
			
			if (_imagesByName.Keys.Contains(iImageName))
			{
				bitmap = _imagesByName[iImageName];
			}
			else
			{
				string[] graphicPaths = GetGraphicPaths();
				
				foreach (string graphicPath in graphicPaths)
				{
					String graphicFilename = Path.Combine(graphicPath, iImageName);

					if (File.Exists(graphicFilename))
					{
						// Every later caller asking for this name gets this same Bitmap instance,
						// so disposing it affects all of them.
						bitmap = new Bitmap(graphicFilename);
						_imagesByName[iImageName] = bitmap;
						break;
					} 
				}
			}
			
			return bitmap;
		}
		
		private static string[] GetCatalogPaths()
		{
			List<string> catalogPaths = new List<string>();

			// The catalogs are first looked for in resources\msgcatalog, two levels above the assembly directory,
			// then in the directories listed in CATMsgCatalogPath
			string assemblyLocation = Assembly.GetExecutingAssembly().Location;
			FileInfo assemblyFile = new FileInfo(assemblyLocation);
			if (assemblyFile.Directory.Parent != null && assemblyFile.Directory.Parent.Parent != null)
			{
				// Path pieces are joined with a backslash, and entries from the environment
				// variable are split on ';' with empty entries dropped.
				catalogPaths.Add(assemblyFile.Directory.Parent.Parent.FullName + "\\resources\\msgcatalog");
			}

			string envPath = Environment.GetEnvironmentVariable("CATMsgCatalogPath");
			if (envPath != null)
				catalogPaths.AddRange(envPath.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));

			return catalogPaths.ToArray();
		}

		private static string[] GetGraphicPaths()
		{
			List<string> graphicPaths = new List<string>();

			// The images are first looked for in resources\graphic, two levels above the assembly directory,
			// then in the directories listed in CATGraphicPath
			string assemblyLocation = Assembly.GetExecutingAssembly().Location;
			FileInfo assemblyFile = new FileInfo(assemblyLocation);
			if (assemblyFile.Directory.Parent != null && assemblyFile.Directory.Parent.Parent != null)
			{
				graphicPaths.Add(assemblyFile.Directory.Parent.Parent.FullName + "\\resources\\graphic");
			}

			string envPath = Environment.GetEnvironmentVariable("CATGraphicPath");
			if (envPath != null)
				graphicPaths.AddRange(envPath.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));

			return graphicPaths.ToArray();
		}

		public static string GetMessage(string iCatalog, string iMessageName, params object[] iArgs)
		{
			string result = null;
			
			// The lock covers the cache lookup, the loading and the formatting, so two threads
			// never load the same catalog file at the same time.
			lock (_messageLocker)
			{
				string message = null;
				
				try
				{
					IDictionary <string, string> catalog = LoadCatalog(iCatalog);
					
					if (catalog != null)
					{
						if (catalog.Keys.Contains(iMessageName))
						{
							message = catalog[iMessageName];
						}
					}
				}
				catch (Exception)
				{
					message = null;
				}
				
				// A missing catalog, a missing key or an exception while loading all give null.
				// Otherwise each {i} placeholder is replaced by the string form of the i-th
				// argument: File {0} of {1} with arguments x.txt and 3 becomes File x.txt of 3.
				// Placeholders with no matching argument stay as written.
				if (message != null)
				{
					if (iArgs.Length == 0)
					{
						result = message;
					}
					else
					{
						result = message;
						for (int i = 0; i < iArgs.Length; i++)
						{
							result = result.Replace("{" + i + "}", iArgs[i].ToString());
						}
					}
				}
			}
			
			return result;
		}
		
		public static Bitmap GetImage (string iImageName)
		{
			Bitmap result;
			
			lock (_imageLocker)
			{
				try 
				{
					result = LoadBitmap(iImageName);
				}
				catch 
				{
					// Any failure while loading the bitmap, such as an unreadable image file,
					// gives null instead of an exception.
					result = null;
				}
			}
			
			return result;
		}
	}
}
