/*
 * Keeps PositionszeilenControl unchanged; its empty constructor adds nothing beyond base
 * construction.
 */
using System.Windows.Forms;

namespace DAL.Auftrag.Forms
{
    public class AuftragsPositionszeilenControl : PositionszeilenControl
    {
        public AuftragsPositionszeilenControl()
        {
           
        }

    }
}
