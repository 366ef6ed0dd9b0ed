/*
 * Lets the user pick an article by handing the generic select dialog the ArtikelListView type to
 * build as its list control; the properties cast that control and pass through to its typed list
 * and selection.
 */
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Artikel.Forms
{
    public class ArtikelSelectDialog : DALItemViewSelectDialog
    {
        public ArtikelSelectDialog()
            : base(typeof(ArtikelListView))
        {
        }

        public ArtikelViewList ArtikelViewList
        {
            get { return ((ArtikelListView)DALItemListView).ArtikelViewList; }
            set { ((ArtikelListView)DALItemListView).ArtikelViewList = value; }
        }

        public ArtikelItemView SelectedArtikelView
        {
            get { return ((ArtikelListView)DALItemListView).SelectedArtikelView; }
        }
    }
}
