/*
 * Mutable reading position in a book: a book ID, two lists of position keys, section, page and
 * item indexes and a reference string. Equality and hashing use only the book ID and the three
 * indexes, so two positions that differ only in keys or reference compare equal. The copy
 * constructor copies each field, building new lists from the other position's key lists.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

public partial class ReadingPosition
{
	private string _bookId = string.Empty;

	private List<PositionKey> _positionKeys = new List<PositionKey>();

	private List<PositionKey> _alternateKeys = new List<PositionKey>();

	/// <summary>
	/// All three indexes start at -1; the int constructor sets only the page, so new
	/// ReadingPosition(5) has page 5, section -1 and item -1.
	/// </summary>
	private int _sectionIndex = -1;

	private int _pageIndex = -1;

	private int _itemIndex = -1;

	private string _reference = string.Empty;

	public ReadingPosition()
	{
	}

	public ReadingPosition(int pageIndex)
		: this()
	{
		SetPageIndex(pageIndex);
	}

	public ReadingPosition(ReadingPosition other)
		: this()
	{
		SetBookId(other.GetBookId());
		SetPositionKeys(other.GetPositionKeys().ToList());
		SetAlternateKeys(other.GetAlternateKeys().ToList());
		SetSectionIndex(other.GetSectionIndex());
		SetPageIndex(other.GetPageIndex());
		SetItemIndex(other.GetItemIndex());
		SetReference(other.GetReference());
	}

	public override string ToString()
	{
		// After the fixed labels it prints page index, section index, reference, item index, book
		// ID and the number of position keys, in that order.
		return $"{"CurrentlySelectedContent"}: {GetPageIndex()}, {"CurrentLibrary"}: {GetSectionIndex()}, {"Available"}: {GetDescription()}, {"PreviewAvailable"}: {GetItemIndex()}, {"CurrentSearch"}: {GetBookId()} {"ActiveLibrary"}: {GetPositionKeys().Count}";
	}

	public override bool Equals(object? obj)
	{
		if (obj is ReadingPosition other)
		{
			return GetBookId() == other.GetBookId() && GetPageIndex() == other.GetPageIndex() && GetSectionIndex() == other.GetSectionIndex() && GetItemIndex() == other.GetItemIndex();
		}
		return false;
	}

	/// <summary>
	/// Uses the same four values as Equals, so equal positions hash alike.
	/// </summary>
	public override int GetHashCode()
	{
		return HashCode.Combine(GetBookId(), GetPageIndex(), GetSectionIndex(), GetItemIndex());
	}

	public string GetBookId() => _bookId;

	public void SetBookId(string bookId) => _bookId = bookId;

	public List<PositionKey> GetPositionKeys() => _positionKeys;

	/// <summary>
	/// Stores the caller's list itself, so later changes made through that list show here.
	/// </summary>
	public void SetPositionKeys(List<PositionKey> keys) => _positionKeys = keys;

	public List<PositionKey> GetAlternateKeys() => _alternateKeys;

	public void SetAlternateKeys(List<PositionKey> keys) => _alternateKeys = keys;

	public int GetSectionIndex() => _sectionIndex;

	public void SetSectionIndex(int index) => _sectionIndex = index;

	public int GetPageIndex() => _pageIndex;

	public void SetPageIndex(int index) => _pageIndex = index;

	public int GetItemIndex() => _itemIndex;

	public void SetItemIndex(int index) => _itemIndex = index;

	public string GetReference() => _reference;

	public void SetReference(string reference) => _reference = reference;

	/// <summary>
	/// Returns the reference string; no separate description is kept.
	/// </summary>
	public string GetDescription() => _reference;
}
