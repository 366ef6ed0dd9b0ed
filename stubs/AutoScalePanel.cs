// Stand-in for the outside widget library Teslab.AutoScalePanel, written from its callers.
using System.Windows.Forms;

namespace Teslab.AutoScalePanel
{
	/// <summary>
	/// Panel, in das die Masken ihre Steuerelemente legen. Die Callers brauchen nur das Verhalten von
	/// <see cref="Panel"/>; ein eigenes Skalieren gibt es nicht.
	/// </summary>
	public class AutoScalePanel : Panel
	{
	}
}
