using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace ApplicationBase
{
	/// <summary>
	/// Liest die Menü-XML (&lt;Menu&gt; mit verschachtelten &lt;Item ID Text Security&gt;) in Baumknoten.
	/// </summary>
	public class MenuReader
	{
		/// <summary>
		/// Ein Knoten je &lt;Item&gt; unter <paramref name="Element"/>, dessen Security das Kürzel
		/// <paramref name="Security"/> enthält oder leer ist, mit seinen erlaubten Unterknoten.
		/// Text ist das Attribut Text ohne '&amp;', Tag das Attribut ID. <paramref name="Root"/> wird
		/// nicht verändert; der Aufrufer hängt die Knoten selbst ein.
		/// </summary>
		public static TreeNode[] CreateTreeViewItems(TreeNode Root, XmlElement Element, string Security)
		{
			ArrayList Knoten = new ArrayList();
			if (Element == null)
				return new TreeNode[0];
			if (Security == null)
				Security = "";

			foreach (XmlNode n in Element.ChildNodes)
			{
				XmlElement Item = n as XmlElement;
				if (Item == null || Item.Name != "Item" || Item.GetAttribute("Text") == "-")
					continue;

				string Erlaubt = Item.GetAttribute("Security");
				if (Erlaubt != "" && Erlaubt.IndexOf(Security) < 0)
					continue;

				TreeNode tn = new TreeNode(Item.GetAttribute("Text").Replace("&", ""));
				tn.Tag = Item.GetAttribute("ID");
				tn.Nodes.AddRange(CreateTreeViewItems(tn, Item, Security));
				Knoten.Add(tn);
			}
			return (TreeNode[])Knoten.ToArray(typeof(TreeNode));
		}
	}
}
