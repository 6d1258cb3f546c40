/*
 * Keeps two lists of file paths, container files and single resource files, and loads and saves
 * them as an XML project file. LoadProject and SaveProject share the same Project/Files/File
 * layout, where a Type attribute tells the two lists apart. CreateNavigationTree asks a handler,
 * chosen per file type, for each file's tree. It merges the results by dictionary union for
 * containers and by list joining for single files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Alrivel.Grasshopper.Properties;

namespace Alrivel.Grasshopper
{	
	public class GhProject : IProjectHandler
	{		
		/// <summary>
		/// Files whose Version attribute compares greater are rejected. SaveProject writes "1.0",
		/// which compares lower than 1.0.0 because its missing build part counts as -1, so saved
		/// projects load back.
		/// </summary>
		public static readonly Version SupportedVersion = new Version(1, 0, 0);
		
		List<string> _containerFileList = new List<string>();
		
		public List<string> ContainerFileList { get { return _containerFileList; } }
		
		List<string> _singleFileList = new List<string>();
		
		public List<string> SingleFileList { get { return _singleFileList; } }
		
		public GhProject()
		{}
		
		/// <summary>
		/// Appends to the existing lists without clearing them.
		/// </summary>
		public void LoadProject(string projectFile)
		{			
			XmlDocument doc = new XmlDocument();
			doc.Load(projectFile);
			
			Version tempVer = new Version(doc.DocumentElement.Attributes["Version"].Value);
			if (tempVer > SupportedVersion)
			{
				throw new Exception("Version of this project file is higher than the supported one. Use a newer version of the application");
			}
			
			var settingNodes = doc.DocumentElement.SelectSingleNode("Settings");
			
			var assemblyNodes = doc.DocumentElement.SelectSingleNode("Assemblies");
			
			var fileNodes = doc.DocumentElement.SelectSingleNode("Files");
			foreach (XmlNode node in fileNodes.ChildNodes)
			{
				string type = node.Attributes["Type"].Value;
				string filepath = node.InnerText;

				// Paths that no longer exist on disk are dropped silently, as are entries whose
				// Type is neither Container nor Resource, so a later save leaves them out.
				if (File.Exists(filepath))
				{
					if (type == "Container")
					{
						_containerFileList.Add(filepath);
					}
					else if (type == "Resource")
					{
						_singleFileList.Add(filepath);
					}
				}
			}
		}
		
		/// <summary>
		/// Overwrites projectFile. Containers are written before resources, and a load restores
		/// each list in its saved order.
		/// </summary>
		public void SaveProject(string projectFile)
		{
			XmlDocument doc = new XmlDocument();
			
			XmlElement root = doc.CreateElement("Project");
			XmlAttribute verAttribute = doc.CreateAttribute("Version");
			verAttribute.Value = "1.0";
			root.Attributes.Append(verAttribute);
			
			XmlElement settingsNode = doc.CreateElement("Settings");
			root.AppendChild(settingsNode);
			
			XmlElement fileNodes = doc.CreateElement("Files");
			root.AppendChild(fileNodes);
			
			foreach (string filePath in _containerFileList)
			{
				XmlElement fileNode = doc.CreateElement("File");
				XmlAttribute typeAttr = doc.CreateAttribute("Type");
				typeAttr.Value = "Container";
				fileNode.InnerText = filePath;
				fileNode.Attributes.Append(typeAttr);
				fileNodes.AppendChild(fileNode);
			}
			
			foreach (string filePath in _singleFileList)
			{
				XmlElement fileNode = doc.CreateElement("File");		
				XmlAttribute typeAttr = doc.CreateAttribute("Type");
				typeAttr.Value = "Resource";
				fileNode.InnerText = filePath;
				fileNode.Attributes.Append(typeAttr);
				
				fileNodes.AppendChild(fileNode);
			}
			
			doc.AppendChild(root);
			
			using (FileStream stream = File.Create(projectFile))
			{
				doc.Save(stream);
			}
		}
		
		public Dictionary<string, List<string>> CreateNavigationTree(string filepath)
		{
			Dictionary<string, List<string>> fileNodes = new Dictionary<string, List<string>>();
			
			// Containers merge first, and on a duplicate key the earlier entry wins.
			// Single files all come under the key "SingleResources", so their lists are joined.
			foreach (string file in _containerFileList)
			{
				ResourceType type = ResourceInfo.EvalResourceType(file);
				ResourceHandlerBase handler = ResourceInfo.CreateHandler(type);
				// Each call returns a new dictionary, so fileNodes is replaced rather than
				// extended.
				fileNodes = UnionDictionary(fileNodes, handler.CreateNavigationTree(file));
			}
			foreach (string file in _singleFileList)
			{
				ResourceType type = ResourceInfo.EvalResourceType(file);
				ResourceHandlerBase handler = ResourceInfo.CreateHandler(type);
				foreach (KeyValuePair<string, List<string>> pair in handler.CreateNavigationTree(file))
				{
					if (fileNodes.ContainsKey(pair.Key))
					{
						fileNodes[pair.Key].AddRange(pair.Value);
					}
					else
					{
						fileNodes.Add(pair.Key, pair.Value);
					}
				}
			}
			return fileNodes;
		}
		
		/// <summary>
		/// Builds a new dictionary without changing either input, and for a key found in both, the
		/// value from first is kept. Example: first {A:1} and second {A:2, B:3} give {A:1, B:3}.
		/// </summary>
		public static Dictionary<TKey, TValue> UnionDictionary<TKey, TValue>(Dictionary<TKey, TValue> first, Dictionary<TKey, TValue> second)
		{
			var result = new Dictionary<TKey, TValue>();
			foreach (KeyValuePair<TKey, TValue> pair in first)
			{
				result.Add(pair.Key, pair.Value);
			}
			foreach (KeyValuePair<TKey, TValue> pair in second)
			{
				if (!result.ContainsKey(pair.Key))
				{
					result.Add(pair.Key, pair.Value);
				}
			}
			return result;
		}
	}
}
