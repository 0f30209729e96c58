/*
 * Callback contract PagingUtil drives: one refresh call per visible item index, then a page-level
 * refresh.
 */
using UnityEngine;

public interface PagingInterface {
	void UpdateItems(int itemIndex, int itemNumberPerPage);
	void setPageObjects();
}
