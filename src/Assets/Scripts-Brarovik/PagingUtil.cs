/*
 * Tracks a zero-based page index over a fixed item count. init computes the page count and must
 * run before the other methods. changePage wraps around, and UpdateItems calls a PagingInterface
 * for each index on the current page and rebuilds the "current/total" text.
 */
using System;
using UnityEngine;

public class PagingUtil {
	private string pagingText = string.Empty;

	protected int  totalItemNum;

	protected int mPageIndex;
	protected int  mPageCount;

	protected int itemNumberPerPage;

	public PagingUtil() {
	}

	public void init(int totalItemNum, int itemNumberPerPage) {
		// Ceiling division that needs a positive itemNumberPerPage: 25 items at 10 per page gives
		// (25 + 9) / 10 = 3 pages.
		mPageCount = (totalItemNum + (itemNumberPerPage - 1)) / itemNumberPerPage;
		this.itemNumberPerPage = itemNumberPerPage;
		this.totalItemNum = totalItemNum;
		pagingText = "1/" + mPageCount;
	}

	public void changePage(int iMove) {
		if (mPageCount == 0) {
			return;
		}
		// Wraps both ways: with 3 pages, index 0 moved by -1 becomes 2, and index 2 moved by +2
		// becomes 4 % 3 = 1.
		this.mPageIndex += iMove;
		while (mPageIndex < 0) {
			mPageIndex += mPageCount;
		}
		if (mPageIndex >= mPageCount) {
			mPageIndex = mPageIndex % mPageCount;
		}
	}

	public void setCurrentPageNumber(int page) {
		// Only the upper bound is clamped; a negative page is stored as given.
		if (page > mPageCount - 1) {
			page = mPageCount - 1;
		}
		mPageIndex = page;
	}

	public void UpdateItems(PagingInterface pagingObject) {
		for (int i = 0; i < itemNumberPerPage; i++) {
			// The last page may be partial: with 25 items at 10 per page, page index 2 calls back
			// only for 20-24.
			int index = itemNumberPerPage * mPageIndex + i;
			if (index < totalItemNum) {
				pagingObject.UpdateItems(index, itemNumberPerPage);
			}
		}
		
		pagingText = string.Format("{0}/{1}", mPageIndex + 1, mPageCount);
		pagingObject.setPageObjects();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	public string getPagingText() {
		return this.pagingText;
	}

	public int getIndex(int index) {
		return itemNumberPerPage * mPageIndex + index;
	}

	public int getPageCount() {
		return mPageCount;
	}

	public int getCurrentPage() {
		return mPageIndex;
	}
}
