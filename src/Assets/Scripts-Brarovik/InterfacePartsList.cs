/*
 * Two-step contract: initialise first, then fetch the resulting non-generic Hashtable.
 */
using System.Collections;

public interface InterfacePartsList {
	void initIdArrayPosHash();
	Hashtable getIdArrayPosHash();
}
