// Stand-in for the outside widget library Teslab.AuswahlControl, written from its callers.
namespace Teslab.AuswahlControl
{
	/// <summary>
	/// Zwei Auswahlmöglichkeiten als Radiobuttons (<c>Auswahl1</c>, <c>Auswahl2</c>); <c>Value</c> ist true,
	/// wenn <c>Auswahl1</c> gewählt ist. Gleiche Form wie <see cref="Teslab.YesNoControl.YesNoControl"/>.
	/// </summary>
	public class AuswahlControl : Teslab.YesNoControl.YesNoControl
	{
	}
}
