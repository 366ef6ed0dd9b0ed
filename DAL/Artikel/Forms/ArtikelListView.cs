/*
 * Shows article items in a list with four fixed columns, each bound to a sort key and a property
 * of ArtikelItemView. Typed properties cast the base list's generic data and selection to article
 * types, and a double click is passed on as an ArtikelChangedEventArgs holding the selected
 * article.
 */
using System;
using DAL.Common.Forms;
using System.Windows.Forms;

namespace DAL.Artikel.Forms
{
    public class ArtikelListView : DALItemListView
    {
        /// <summary>
        /// Static, so every instance shares these column definitions; only Nummer is right-aligned.
        /// </summary>
        private static DALItemListViewColumn[] ArtikelListViewColumns = {
            new DALItemListViewColumn("Nummer", 75, ArtikelViewListSortColumns.Nummer, HorizontalAlignment.Right, typeof(ArtikelItemView), "ArtikelnummerView"),
            new DALItemListViewColumn("MatchCode", 100, ArtikelViewListSortColumns.MatchCode, typeof(ArtikelItemView), "MatchCode"),
            new DALItemListViewColumn("Bezeichnung", 300, ArtikelViewListSortColumns.Bezeichnung, typeof(ArtikelItemView), "Bezeichnung"),
            new DALItemListViewColumn("Warengruppe", 150, ArtikelViewListSortColumns.ArtikelgruppeView, typeof(ArtikelItemView), "Warengruppe")};

        public ArtikelListView()
            : base(ArtikelListViewColumns)
        {
        }

        public ArtikelViewList ArtikelViewList
        {
            // A direct cast, so reading this throws if the base holds a list of another type.
            get { return (ArtikelViewList)DALItemViewList; }
            set { DALItemViewList = value; }
        }

        public ArtikelItemView SelectedArtikelView
        {
            // Yields null rather than throwing when the selection is not an ArtikelItemView.
            get { return SelectedDALItemView as ArtikelItemView; }
        }

        public override void FireDALItemDblClick(EventArgs e)
        {
            // The incoming e is discarded and replaced with event data for the current selection.
            base.FireDALItemDblClick(new ArtikelChangedEventArgs(SelectedArtikelView));
        }
    }
}
