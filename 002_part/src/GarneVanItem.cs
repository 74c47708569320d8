using System;
using System.Windows.Forms;



using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

public class GarneVanItem : ListViewItem, IComparable {
	public string Col1;
	// The first column to search.  Store the value here.
	public string Col2;
	// The second column to search.  Store the value here.
	public string Col3;
	// The third column to search.  Store the value here.
	public string Col4;
	// The fourth column to search.  Store the value here.
	public GarneVanItem(string C1, string C2 = "", string C3 = "", string C4 = "") {
		// Class initialization.
		this.Col1 = C1;
		// Fill in the first column.
		this.Col2 = C2;
		// Second Column.
		this.Col3 = C3;
		// Third Column.
		this.Col4 = C4;
		// Fourth Column.
		string S = C1;
		// Build the string to display.
		if (Operators.CompareString(C2, "", false) != 0) S = S + " *** " + C2;
		// CompareString treats a null column like an empty one, so null columns are skipped too.
		// With "A", "", "C" the text is "A *** C".
		if (Operators.CompareString(C3, "", false) != 0)
			// If this isn't an empty string.
			S = S + " *** " + C3;
		if (Operators.CompareString(C4, "", false) != 0)
			// If this isn't an empty string.
			S = S + " *** " + C4;
		this.Text = S;
		// Set the display text.
	}

	/// <summary>
	/// A null argument returns 1, so this item sorts after null. StrComp with Text ignores case, so
	/// "abc" and "ABC" compare equal.
	/// </summary>
	int IComparable.CompareTo(object obj) {
		// Compare this item with another by the first column.
		if (Information.IsNothing(obj))
			// Check to see if it's a valid object.
			return 1;
		// Any object that is not a GarneVanItem throws InvalidCastException here.
		GarneVanItem Compare = (GarneVanItem)obj;
		// Cast the object to this class.
		return Strings.StrComp(this.Col1, Compare.Col1, CompareMethod.Text);
		// Return the comparison.
	}
}
