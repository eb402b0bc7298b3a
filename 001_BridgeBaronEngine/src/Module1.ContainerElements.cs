/*
 * Provides the low-level construct, copy, destroy and iterate helpers behind Module1's containers
 * of CMeaning, std.bo, sScreenElement, std.rq, sPairNumberAndScore, sExpertPlay and int elements,
 * all on raw pointers and fixed byte offsets. Range copies pick their path by tag type: int ranges
 * go through a single memmove, while the other element types are handed to per-element
 * copy-construct routines. Each single-element construct helper skips a null slot and, if the copy
 * throws, hands the slot to the two-argument delete in its finally block. The looping destroy
 * helpers walk [first, last) by the same byte stride that the matching iterator advances by. The
 * file also holds record-level default and copy constructors and scalar-delete helpers that
 * destroy and then optionally free.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Allocates raw storage for _Count sExpertPlay records of 380 bytes each. A zero count returns
	/// null without allocating; too large a count or a failed allocation goes through ThrowOutOfMemory and
	/// returns null.
	/// </summary>
	internal unsafe static sExpertPlay* AllocateExpertPlayBuffer(uint _Count, sExpertPlay* __unnamed001)
	{
		// ptr stays null for a zero count, so the caller gets null without any allocation and
		// without an error.
		void* ptr = null;
		if (_Count != 0u)
		{
			// 11302545 is the largest count whose byte size fits in uint: 11302545 * 380 =
			// 4294967100, while one more gives 4294967480, which would not fit in the multiply
			// below.
			if (_Count > 11302545u)
			{
				Module1.ThrowOutOfMemory();
				return null;
			}
			ptr = Module1.@new(_Count * 380u);
			// A failed allocation is reported the same way as an oversized count, through
			// ThrowOutOfMemory followed by a null return.
			if (ptr == null)
			{
				Module1.ThrowOutOfMemory();
				return null;
			}
		}
		return (sExpertPlay*)ptr;
	}

	/// <summary>
	/// Returns true without reading either argument, so any two of these allocators compare equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IntAllocatorsEqual(std.lt* _Left, std.lt* _Right)
	{
		return true;
	}

	/// <summary>
	/// Copies the ints in [_First, _Last) with one memmove and returns _Dest advanced by the same
	/// byte count; for 3 ints num is 12 and the result is _Dest + 3. An empty range moves 0 bytes
	/// and returns _Dest unchanged.
	/// </summary>
	internal unsafe static int* CopyIntsBulk(int* _First, int* _Last, int* _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
	{
		// Element count times 4 bytes, cast to the uint size that memmove takes here.
		uint num = (uint)((int)(_Last - _First) * 4);
		Module1.memmove((void*)_Dest, (void*)_First, num);
		// Adding num bytes to _Dest gives the address one past the last int written.
		return (int*)((ulong)num + (ulong)((long)_Dest));
	}

	/// <summary>
	/// Same byte copy as CopyIntsBulk, but the end pointer is built from memmove's return value,
	/// which is its destination, plus num bytes.
	/// </summary>
	internal unsafe static int* UninitializedCopyInts(int* _First, int* _Last, int* _Dest, std.lt* _Al)
	{
		uint num = (uint)((int)(_Last - _First) * 4);
		return (int*)((byte*)Module1.memmove((void*)_Dest, (void*)_First, num) + num);
	}

	/// <summary>
	/// Copies a range of CMeaning records into raw storage. The nonscalar tag sends it through CopyConstructCMeaningRange,
	/// which constructs each element rather than copying bytes.
	/// </summary>
	internal unsafe static CMeaning* UninitializedCopyCMeanings(std.rl _First, std.rl _Last, CMeaning* _Dest, std.lx* _Al)
	{
		// The tag is passed without any data being set in it; it serves only as a type argument to
		// CopyConstructCMeaningRange.
		std._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag;
		std._Nonscalar_ptr_iterator_tag dEST_ITEM_HAS_CONSTRUCTOR;
		_Nonscalar_ptr_iterator_tag = dEST_ITEM_HAS_CONSTRUCTOR;
		return Module1.CopyConstructCMeaningRange(_First, _Last, _Dest, _Al, _Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Returns a nonscalar tag with no data set, whatever the two pointer arguments are.
	/// </summary>
	internal unsafe static std._Nonscalar_ptr_iterator_tag CMeaningPointerCategory(CMeaning* __unnamed000, CMeaning* __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Same tag-forwarding pattern as UninitializedCopyCMeanings, routing std.bo ranges to
	/// CopyConstructStringRange.
	/// </summary>
	internal unsafe static std.bo* UninitializedCopyStrings(std.rm _First, std.rm _Last, std.bo* _Dest, std.rz* _Al)
	{
		std._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag;
		std._Nonscalar_ptr_iterator_tag dEST_ITEM_HAS_CONSTRUCTOR;
		_Nonscalar_ptr_iterator_tag = dEST_ITEM_HAS_CONSTRUCTOR;
		return Module1.CopyConstructStringRange(_First, _Last, _Dest, _Al, _Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same pattern, routing sScreenElement ranges to CopyConstructScreenElementRange.
	/// </summary>
	internal unsafe static sScreenElement* UninitializedCopyScreenElements(std.rn _First, std.rn _Last, sScreenElement* _Dest, std.se* _Al)
	{
		std._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag;
		std._Nonscalar_ptr_iterator_tag dEST_ITEM_HAS_CONSTRUCTOR;
		_Nonscalar_ptr_iterator_tag = dEST_ITEM_HAS_CONSTRUCTOR;
		return Module1.CopyConstructScreenElementRange(_First, _Last, _Dest, _Al, _Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same pattern for std.rq ranges, through CopyConstructPairScoreRowRange.
	/// </summary>
	internal unsafe static std.rq* UninitializedCopyPairScoreRows(std.ro _First, std.ro _Last, std.rq* _Dest, std.sj* _Al)
	{
		std._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag;
		std._Nonscalar_ptr_iterator_tag dEST_ITEM_HAS_CONSTRUCTOR;
		_Nonscalar_ptr_iterator_tag = dEST_ITEM_HAS_CONSTRUCTOR;
		return Module1.CopyConstructPairScoreRowRange(_First, _Last, _Dest, _Al, _Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same pattern for sPairNumberAndScore ranges, through CopyConstructPairScoreRange.
	/// </summary>
	internal unsafe static sPairNumberAndScore* UninitializedCopyPairScores(std.rp _First, std.rp _Last, sPairNumberAndScore* _Dest, std.so* _Al)
	{
		std._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag;
		std._Nonscalar_ptr_iterator_tag dEST_ITEM_HAS_CONSTRUCTOR;
		_Nonscalar_ptr_iterator_tag = dEST_ITEM_HAS_CONSTRUCTOR;
		return Module1.CopyConstructPairScoreRange(_First, _Last, _Dest, _Al, _Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Copy-constructs one sExpertPlay at _Ptr from _V0. If ConstructExpertPlayRecord throws, the finally block frees the
	/// slot so no half-built record is left behind. A null _Ptr is skipped and still counts as
	/// constructed.
	/// </summary>
	internal unsafe static void ConstructExpertPlayWithAllocator(std.sr* _Al, sExpertPlay* _Ptr, sExpertPlay* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.ConstructExpertPlayRecord(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Destroys each CMeaning in [_First, _Last) with DestroyCMeaning. The stride is 112 bytes, matching the
	/// iterator step in AdvanceCMeaningIterator, and an empty range does nothing.
	/// </summary>
	internal unsafe static void DestroyEachCMeaning(CMeaning* _First, CMeaning* _Last, std.lx* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		// The guard matters because a do-while runs its body before testing, so without it
		// DestroyCMeaning would run once on _First even for an empty range.
		if (_First != _Last)
		{
			do
			{
				Module1.DestroyCMeaning(_First);
				_First += 112 / sizeof(CMeaning);
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// Same data-free tag return as CMeaningPointerCategory, for std.bo pointers.
	/// </summary>
	internal unsafe static std._Nonscalar_ptr_iterator_tag StringPointerCategory(std.bo* __unnamed000, std.bo* __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Destroys each std.bo with a 24-byte stride. The true argument passed to TidyString is the release
	/// flag for the destroy path, as opposed to the false used in ConstructStringBase.
	/// </summary>
	internal unsafe static void DestroyEachString(std.bo* _First, std.bo* _Last, std.rz* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if (_First != _Last)
		{
			do
			{
				Module1.TidyString(_First, true, default(uint));
				_First += 24 / sizeof(std.bo);
			}
			while (_First != _Last);
		}
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ScreenElementPointerCategory(sScreenElement* __unnamed000, sScreenElement* __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Calls DestroyScreenElement on each element of [_First, _Last), using the 84-byte stride that
	/// AdvanceScreenElementIterator also uses; an empty range is caught by the guard.
	/// </summary>
	internal unsafe static void DestroyEachScreenElement(sScreenElement* _First, sScreenElement* _Last, std.se* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if (_First != _Last)
		{
			do
			{
				Module1.DestroyScreenElement(_First);
				_First += 84 / sizeof(sScreenElement);
			}
			while (_First != _Last);
		}
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag PairScoreRowPointerCategory(std.rq* __unnamed000, std.rq* __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Runs DestroyPairScoreRow on each std.rq with a 12-byte stride. Because the loop only stops
	/// on equality with _Last, _Last must lie a whole number of strides after _First.
	/// </summary>
	internal unsafe static void DestroyEachPairScoreRow(std.rq* _First, std.rq* _Last, std.sj* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
		if (_First != _Last)
		{
			do
			{
				Module1.DestroyPairScoreRow(_First);
				_First += 12 / sizeof(std.rq);
			}
			while (_First != _Last);
		}
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag PairScorePointerCategory(sPairNumberAndScore* __unnamed000, sPairNumberAndScore* __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Empty body, so destroying a range of sPairNumberAndScore runs no per-element code here.
	/// </summary>
	internal unsafe static void DestroyEachPairScore(sPairNumberAndScore* _First, sPairNumberAndScore* _Last, std.so* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ExpertPlayPointerCategory(sExpertPlay* __unnamed000, sExpertPlay* __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Empty body as well, so a range of sExpertPlay is destroyed with no per-element code.
	/// </summary>
	internal unsafe static void DestroyEachExpertPlay(sExpertPlay* _First, sExpertPlay* _Last, std.su* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Copies sExpertPlay records element by element through CopyConstructExpertPlayRange, with the fixed argument 0.
	/// </summary>
	internal unsafe static sExpertPlay* UninitializedCopyExpertPlays(sExpertPlay* _First, sExpertPlay* _Last, sExpertPlay* _Dest, std.su* _Al)
	{
		std._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag;
		std._Nonscalar_ptr_iterator_tag dEST_ITEM_HAS_CONSTRUCTOR;
		_Nonscalar_ptr_iterator_tag = dEST_ITEM_HAS_CONSTRUCTOR;
		return Module1.CopyConstructExpertPlayRange(_First, _Last, _Dest, _Al, 0, _Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Returns true without reading either argument.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool dmd(std.lr* __unnamed000, std.lr* __unnamed001)
	{
		return true;
	}

	/// <summary>
	/// Same memmove copy as UninitializedCopyInts, selected here by the scalar tag; the allocator
	/// argument is not read. For example, 5 ints give 20 bytes, and the result is _Dest + 5.
	/// </summary>
	internal unsafe static int* UninitializedCopyIntsBulk(int* _First, int* _Last, int* _Dest, std.lt* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004)
	{
		uint num = (uint)((int)(_Last - _First) * 4);
		return (int*)((ulong)num + (ulong)Module1.memmove((void*)_Dest, (void*)_First, num));
	}

	/// <summary>
	/// Each iterator category helper from here on returns a nonscalar tag with no data set,
	/// regardless of its arguments.
	/// </summary>
	internal unsafe static std._Nonscalar_ptr_iterator_tag CMeaningIteratorPointerCategory(std.rl* __unnamed000, CMeaning** __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag StringIteratorPointerCategory(std.rm* __unnamed000, std.bo** __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ScreenElementIteratorPointerCategory(std.rn* __unnamed000, sScreenElement** __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag PairScoreTableIteratorPointerCategory(std.ro* __unnamed000, std.rq** __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag PairScoreIteratorPointerCategory(std.rp* __unnamed000, sPairNumberAndScore** __unnamed001)
	{
		std._Nonscalar_ptr_iterator_tag result;
		return result;
	}

	/// <summary>
	/// Same guarded copy-construct as ConstructExpertPlayWithAllocator; its first argument is not
	/// read either.
	/// </summary>
	internal unsafe static void ConstructExpertPlayBase(std.sr* b, sExpertPlay* _Ptr, sExpertPlay* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.ConstructExpertPlayRecord(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// The allocator-level destroy helpers only forward to the element's own destroy routine; the
	/// allocator argument is never read.
	/// </summary>
	internal unsafe static void AllocatorDestroyCMeaning(std.lx* b, CMeaning* _Ptr)
	{
		Module1.DestroyCMeaning(_Ptr);
	}

	/// <summary>
	/// Passes true and 0, which is the same TidyString call that DestroyEachString makes for each
	/// element.
	/// </summary>
	internal unsafe static void AllocatorDestroyString(std.rz* b, std.bo* _Ptr)
	{
		Module1.TidyString(_Ptr, true, default(uint));
	}

	internal unsafe static void AllocatorDestroyScreenElement(std.se* b, sScreenElement* _Ptr)
	{
		Module1.DestroyScreenElement(_Ptr);
	}

	internal unsafe static void AllocatorDestroyPairScoreRow(std.sj* b, std.rq* _Ptr)
	{
		Module1.DestroyPairScoreRow(_Ptr);
	}

	/// <summary>
	/// Empty body, matching DestroyEachPairScore: there is no per-element work for
	/// sPairNumberAndScore.
	/// </summary>
	internal unsafe static void AllocatorDestroyPairScore(std.so* b, sPairNumberAndScore* _Ptr)
	{
	}

	/// <summary>
	/// Empty body, matching DestroyEachExpertPlay.
	/// </summary>
	internal unsafe static void AllocatorDestroyExpertPlay(std.su* b, sExpertPlay* _Ptr)
	{
	}

	/// <summary>
	/// Returns null regardless of the argument.
	/// </summary>
	internal unsafe static sExpertPlay* dmw(sExpertPlay* __unnamed000)
	{
		return null;
	}

	/// <summary>
	/// Reads the element pointer that is stored at the start of the iterator.
	/// </summary>
	internal unsafe static CMeaning* DereferenceCMeaningIterator(std.rl* b)
	{
		return *(CMeaning**)b;
	}

	/// <summary>
	/// Steps one CMeaning forward by adding 112 to the iterator's first 32-bit word, so an iterator
	/// holding 1000 holds 1112 afterward. It returns the same iterator, already advanced.
	/// </summary>
	internal unsafe static std.rl* AdvanceCMeaningIterator(std.rl* b)
	{
		*(int*)b += 112;
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CMeaningIteratorsDiffer(std.rl* b, std.rl* _Right)
	{
		return *(int*)b != *(int*)_Right;
	}

	internal unsafe static std.bo* DereferenceStringIterator(std.rm* b)
	{
		return *(std.bo**)b;
	}

	/// <summary>
	/// A 24-byte step, the same stride that DestroyEachString walks.
	/// </summary>
	internal unsafe static std.rm* AdvanceStringIterator(std.rm* b)
	{
		*(int*)b += 24;
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringIteratorsDiffer(std.rm* b, std.rm* _Right)
	{
		return *(int*)b != *(int*)_Right;
	}

	internal unsafe static sScreenElement* DereferenceScreenElementIterator(std.rn* b)
	{
		return *(sScreenElement**)b;
	}

	/// <summary>
	/// An 84-byte step, the same stride that DestroyEachScreenElement walks.
	/// </summary>
	internal unsafe static std.rn* AdvanceScreenElementIterator(std.rn* b)
	{
		*(int*)b += 84;
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ScreenElementIteratorsDiffer(std.rn* b, std.rn* _Right)
	{
		return *(int*)b != *(int*)_Right;
	}

	internal unsafe static std.rq* DereferencePairScoreTableIterator(std.ro* b)
	{
		return *(std.rq**)b;
	}

	/// <summary>
	/// A 12-byte step, the stride that DestroyEachPairScoreRow walks.
	/// </summary>
	internal unsafe static std.ro* AdvancePairScoreTableIterator(std.ro* b)
	{
		*(int*)b += 12;
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PairScoreTableIteratorsDiffer(std.ro* b, std.ro* _Right)
	{
		return *(int*)b != *(int*)_Right;
	}

	internal unsafe static sPairNumberAndScore* DereferencePairScoreIterator(std.rp* b)
	{
		return *(sPairNumberAndScore**)b;
	}

	/// <summary>
	/// Also 12 bytes per step, here for sPairNumberAndScore elements.
	/// </summary>
	internal unsafe static std.rp* AdvancePairScoreIterator(std.rp* b)
	{
		*(int*)b += 12;
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PairScoreIteratorsDiffer(std.rp* b, std.rp* _Right)
	{
		return *(int*)b != *(int*)_Right;
	}

	/// <summary>
	/// Each Equal helper is the negation of the matching Differ helper and reads the same first
	/// word.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CMeaningIteratorsEqual(std.rl* b, std.rl* _Right)
	{
		return *(int*)b == *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringIteratorsEqual(std.rm* b, std.rm* _Right)
	{
		return *(int*)b == *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ScreenElementIteratorsEqual(std.rn* b, std.rn* _Right)
	{
		return *(int*)b == *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PairScoreTableIteratorsEqual(std.ro* b, std.ro* _Right)
	{
		return *(int*)b == *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PairScoreIteratorsEqual(std.rp* b, std.rp* _Right)
	{
		return *(int*)b == *(int*)_Right;
	}

	/// <summary>
	/// Empty body, so calling it changes neither iterator; dnt, dnu, dnv and dnw below have the
	/// same shape and are empty too.
	/// </summary>
	internal unsafe static void dns(std.rl* b, std.rl* __unnamed001)
	{
	}

	internal unsafe static void dnt(std.rm* b, std.rm* __unnamed001)
	{
	}

	internal unsafe static void dnu(std.rn* b, std.rn* __unnamed001)
	{
	}

	internal unsafe static void dnv(std.ro* b, std.ro* __unnamed001)
	{
	}

	internal unsafe static void dnw(std.rp* b, std.rp* __unnamed001)
	{
	}

	/// <summary>
	/// Copies *_V0 into _Ptr through CopyConstructCMeaning. A null _Ptr is skipped but still marks
	/// the step as done, so the finally block hands _Ptr to the two-argument delete only when
	/// CopyConstructCMeaning throws.
	/// </summary>
	internal unsafe static void AllocatorConstructCMeaning(std.lx* b, CMeaning* _Ptr, CMeaning* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructCMeaning(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Copy-construct of std.bo is forwarded to ConstructStringBase, which has its own guard for a failed
	/// construction.
	/// </summary>
	internal unsafe static void AllocatorConstructString(std.rz* b, std.bo* _Ptr, std.bo* _V0)
	{
		Module1.ConstructStringBase((std.ry*)b, _Ptr, _V0);
	}

	/// <summary>
	/// Same guard pattern as AllocatorConstructCMeaning, using CopyConstructScreenElement.
	/// </summary>
	internal unsafe static void AllocatorConstructScreenElement(std.se* b, sScreenElement* _Ptr, sScreenElement* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructScreenElement(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Same guard pattern, using CopyConstructPairScoreRow for std.rq.
	/// </summary>
	internal unsafe static void AllocatorConstructPairScoreRow(std.sj* b, std.rq* _Ptr, std.rq* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructPairScoreRow(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// DestroyCMeaningWithAllocator, AllocatorDestroyCMeaning and DestroyCMeaningBase all reduce to
	/// DestroyCMeaning and differ only in the type of their unread first argument.
	/// </summary>
	internal unsafe static void DestroyCMeaningWithAllocator(std.mr* _Al, CMeaning* _Ptr)
	{
		Module1.DestroyCMeaning(_Ptr);
	}

	/// <summary>
	/// Same TidyString(true, 0) call as the other std.bo destroy helpers.
	/// </summary>
	internal unsafe static void DestroyStringWithAllocator(std.ry* _Al, std.bo* _Ptr)
	{
		Module1.TidyString(_Ptr, true, default(uint));
	}

	internal unsafe static void DestroyScreenElementWithAllocator(std.sd* _Al, sScreenElement* _Ptr)
	{
		Module1.DestroyScreenElement(_Ptr);
	}

	internal unsafe static void DestroyPairScoreRowWithAllocator(std.si* _Al, std.rq* _Ptr)
	{
		Module1.DestroyPairScoreRow(_Ptr);
	}

	/// <summary>
	/// Empty body, like the other sPairNumberAndScore destroy helpers.
	/// </summary>
	internal unsafe static void DestroyPairScoreWithAllocator(std.sn* _Al, sPairNumberAndScore* _Ptr)
	{
	}

	internal unsafe static void DestroyExpertPlayWithAllocator(std.sr* _Al, sExpertPlay* _Ptr)
	{
	}

	/// <summary>
	/// Returns its argument unchanged, so the element's address is simply the pointer passed in.
	/// </summary>
	internal unsafe static CMeaning* CMeaningAddress(CMeaning* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded copy as AllocatorConstructCMeaning, taking the std.mr allocator type instead.
	/// </summary>
	internal unsafe static void ConstructCMeaningWithAllocator(std.mr* _Al, CMeaning* _Ptr, CMeaning* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructCMeaning(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal unsafe static std.bo* StringAddress(std.bo* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards straight to ConstructStringBase, which does the null check and the failure guard.
	/// </summary>
	internal unsafe static void ConstructStringWithAllocator(std.ry* _Al, std.bo* _Ptr, std.bo* _V0)
	{
		Module1.ConstructStringBase(_Al, _Ptr, _V0);
	}

	internal unsafe static sScreenElement* ScreenElementAddress(sScreenElement* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded copy pattern for sScreenElement, through CopyConstructScreenElement.
	/// </summary>
	internal unsafe static void ConstructScreenElementWithAllocator(std.sd* _Al, sScreenElement* _Ptr, sScreenElement* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructScreenElement(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal unsafe static std.rq* PairScoreRowAddress(std.rq* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded copy pattern for std.rq, through CopyConstructPairScoreRow.
	/// </summary>
	internal unsafe static void ConstructPairScoreRowWithAllocator(std.si* _Al, std.rq* _Ptr, std.rq* _V0)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructPairScoreRow(_Ptr, _V0);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal unsafe static sPairNumberAndScore* PairScoreAddress(sPairNumberAndScore* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyCMeaningBase(std.mr* b, CMeaning* _Ptr)
	{
		Module1.DestroyCMeaning(_Ptr);
	}

	internal unsafe static void DestroyStringBase(std.ry* b, std.bo* _Ptr)
	{
		Module1.TidyString(_Ptr, true, default(uint));
	}

	internal unsafe static void DestroyScreenElementBase(std.sd* b, sScreenElement* _Ptr)
	{
		Module1.DestroyScreenElement(_Ptr);
	}

	internal unsafe static void DestroyPairScoreRowBase(std.si* b, std.rq* _Ptr)
	{
		Module1.DestroyPairScoreRow(_Ptr);
	}

	internal unsafe static void DestroyPairScoreBase(std.sn* b, sPairNumberAndScore* _Ptr)
	{
	}

	internal unsafe static void DestroyExpertPlayBase(std.sr* b, sExpertPlay* _Ptr)
	{
	}

	/// <summary>
	/// Destroys the CMeaning, then deletes its storage only when bit 0 of A_0 is set. A_0 = 1
	/// destroys and deletes, while A_0 = 0 only destroys and leaves the memory to the caller. b is
	/// returned either way.
	/// </summary>
	internal unsafe static void* ScalarDeleteCMeaning(CMeaning* b, uint A_0)
	{
		Module1.DestroyCMeaning(b);
		if ((A_0 & 1u) != 0u)
		{
			Module1.delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same destroy-then-maybe-delete sequence as ScalarDeleteCMeaning, using the TidyString(true,
	/// 0) release.
	/// </summary>
	internal unsafe static void* ScalarDeleteString(std.bo* b, uint A_0)
	{
		Module1.TidyString(b, true, default(uint));
		if ((A_0 & 1u) != 0u)
		{
			Module1.delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same sequence for sScreenElement, with DestroyScreenElement as the destroy step.
	/// </summary>
	internal unsafe static void* ScalarDeleteScreenElement(sScreenElement* b, uint A_0)
	{
		Module1.DestroyScreenElement(b);
		if ((A_0 & 1u) != 0u)
		{
			Module1.delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same sequence for std.rq, with DestroyPairScoreRow as the destroy step.
	/// </summary>
	internal unsafe static void* ScalarDeletePairScoreVector(std.rq* b, uint A_0)
	{
		Module1.DestroyPairScoreRow(b);
		if ((A_0 & 1u) != 0u)
		{
			Module1.delete(b);
		}
		return b;
	}

	/// <summary>
	/// Same guarded copy as ConstructCMeaningWithAllocator, reading the source from _Val.
	/// </summary>
	internal unsafe static void ConstructCMeaningBase(std.mr* b, CMeaning* _Ptr, CMeaning* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructCMeaning(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Shared std.bo copy-construct used by AllocatorConstructString and
	/// ConstructStringWithAllocator. b is not read, and if TidyString or AssignToString throws, the
	/// finally block hands _Ptr to the two-argument delete.
	/// </summary>
	internal unsafe static void ConstructStringBase(std.ry* b, std.bo* _Ptr, std.bo* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)((byte*)_Ptr + 16) = 0;
				*(int*)((byte*)_Ptr + 20) = 0;
				// The two words at offsets 16 and 20 are zeroed first so TidyString(false) starts from an
				// empty state. AssignToString then copies from _Val starting at position 0, where
				// uint.MaxValue means the whole length.
				Module1.TidyString(_Ptr, false, 0u);
				Module1.AssignToString(_Ptr, _Val, 0u, uint.MaxValue);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Same guarded copy for sScreenElement as ConstructScreenElementWithAllocator.
	/// </summary>
	internal unsafe static void ConstructScreenElementBase(std.sd* b, sScreenElement* _Ptr, sScreenElement* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructScreenElement(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Same guarded copy for std.rq as ConstructPairScoreRowWithAllocator.
	/// </summary>
	internal unsafe static void ConstructPairScoreRowBase(std.si* b, std.rq* _Ptr, std.rq* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				Module1.CopyConstructPairScoreRow(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Default-constructs an sExpertPlay. Every int pair from offset 12 onward is set to 0 and 99.
	/// The first 14 pairs are written out explicitly, and two loops of 16 pairs each cover 124..251
	/// and 252..379, ending exactly at the 380-byte record size used by AllocateExpertPlayBuffer.
	/// </summary>
	internal unsafe static sExpertPlay* ConstructExpertPlayRecord(sExpertPlay* b)
	{
		*(int*)((byte*)b + 12) = default(int);
		*(int*)((byte*)b + 16) = 99;
		*(int*)((byte*)b + 20) = default(int);
		*(int*)((byte*)b + 24) = 99;
		*(int*)((byte*)b + 28) = default(int);
		*(int*)((byte*)b + 32) = 99;
		*(int*)((byte*)b + 36) = default(int);
		*(int*)((byte*)b + 40) = 99;
		*(int*)((byte*)b + 44) = default(int);
		*(int*)((byte*)b + 48) = 99;
		*(int*)((byte*)b + 52) = default(int);
		*(int*)((byte*)b + 56) = 99;
		*(int*)((byte*)b + 60) = default(int);
		*(int*)((byte*)b + 64) = 99;
		*(int*)((byte*)b + 68) = default(int);
		*(int*)((byte*)b + 72) = 99;
		*(int*)((byte*)b + 76) = default(int);
		*(int*)((byte*)b + 80) = 99;
		*(int*)((byte*)b + 84) = default(int);
		*(int*)((byte*)b + 88) = 99;
		*(int*)((byte*)b + 92) = default(int);
		*(int*)((byte*)b + 96) = 99;
		*(int*)((byte*)b + 100) = default(int);
		*(int*)((byte*)b + 104) = 99;
		*(int*)((byte*)b + 108) = default(int);
		*(int*)((byte*)b + 112) = 99;
		*(int*)((byte*)b + 116) = default(int);
		*(int*)((byte*)b + 120) = 99;
		// Bytes 0 through 11 are not written, so they keep whatever the storage held. Each loop
		// counts num from 15 down to 0, giving 16 passes of 8 bytes, or 128 bytes: 124 + 128 = 252
		// and 252 + 128 = 380.
		byte* ptr = (byte*)b + 124;
		for (int num = 15; num >= 0; num--)
		{
			*(int*)ptr = default(int);
			*(int*)(ptr + 4) = 99;
			ptr += 8;
		}
		byte* ptr2 = (byte*)b + 252;
		for (int num2 = 15; num2 >= 0; num2--)
		{
			*(int*)ptr2 = default(int);
			*(int*)(ptr2 + 4) = 99;
			ptr2 += 8;
		}
		return b;
	}

	/// <summary>
	/// Destroy-then-optionally-delete on bit 0 of A_0, as in ScalarDeleteCMeaning, here for
	/// sHandEvaluationData through DestroyHandEvaluation.
	/// </summary>
	internal unsafe static void* ScalarDeleteHandEvaluationData(sHandEvaluationData* b, uint A_0)
	{
		Module1.DestroyHandEvaluation(b);
		if ((A_0 & 1u) != 0u)
		{
			Module1.delete(b);
		}
		return b;
	}

	/// <summary>
	/// Postfix increment: returns the value before the change and stores one more, so an operand
	/// holding 2 yields 2 and is left at 3. The int parameter is not read. The stored value is old
	/// + 1 even past the last named member.
	/// </summary>
	internal unsafe static ePlayer PostIncrement(ePlayer* operand, int __unnamed001)
	{
		int result = *(int*)operand;
		*(int*)operand = result + 1;
		return (ePlayer)result;
	}

	/// <summary>
	/// Same postfix step for eSuit: returns the old value and stores old + 1.
	/// </summary>
	internal unsafe static eSuit PostIncrement(eSuit* operand, int __unnamed001)
	{
		int result = *(int*)operand;
		*(int*)operand = result + 1;
		return (eSuit)result;
	}

	/// <summary>
	/// Sets the single-byte fields at offsets 25 and 24 to 1, in that order, and writes nothing
	/// else.
	/// </summary>
	internal unsafe static void SignalStopAndExit(CThreadCommunicator* b)
	{
		*(sbyte*)((byte*)b + 25) = 1;
		*(sbyte*)((byte*)b + 24) = 1;
	}

	/// <summary>
	/// Initializes only the owned pointer at offset 136; the ints at offsets 0 through 132 are left
	/// as the storage held them.
	/// </summary>
	internal unsafe static sParContractAnalysis* ConstructParContractAnalysis(sParContractAnalysis* b)
	{
		Module1.ConstructOwnedBlockPointer((tz*)((byte*)b + 136));
		return b;
	}

	/// <summary>
	/// Same steps as DestroyOwnedBlockPointer applied at offset 136: a non-null owned pointer is
	/// passed with flag 3 to DeleteOwnedBlock, and a null one releases nothing.
	/// </summary>
	internal unsafe static void DestroyParContractAnalysis(sParContractAnalysis* b)
	{
		ks* ptr = *(ks**)((byte*)b + 136);
		if (ptr != null)
		{
			Module1.DeleteOwnedBlock(ptr, 3u);
		}
	}

	/// <summary>
	/// Copy-constructs the analysis record. The 34 plain ints at offsets 0..132 are copied by
	/// value, then DeepCopyOwnedBlockPointer copies the owned member at 136 so the two records do not share it.
	/// </summary>
	internal unsafe static sParContractAnalysis* CopyParContractAnalysis(sParContractAnalysis* b, sParContractAnalysis* A_0)
	{
		*(int*)b = *(int*)A_0;
		*(int*)((byte*)b + 4) = *(int*)((byte*)A_0 + 4);
		*(int*)((byte*)b + 8) = *(int*)((byte*)A_0 + 8);
		*(int*)((byte*)b + 12) = *(int*)((byte*)A_0 + 12);
		*(int*)((byte*)b + 16) = *(int*)((byte*)A_0 + 16);
		*(int*)((byte*)b + 20) = *(int*)((byte*)A_0 + 20);
		*(int*)((byte*)b + 24) = *(int*)((byte*)A_0 + 24);
		*(int*)((byte*)b + 28) = *(int*)((byte*)A_0 + 28);
		*(int*)((byte*)b + 32) = *(int*)((byte*)A_0 + 32);
		*(int*)((byte*)b + 36) = *(int*)((byte*)A_0 + 36);
		*(int*)((byte*)b + 40) = *(int*)((byte*)A_0 + 40);
		*(int*)((byte*)b + 44) = *(int*)((byte*)A_0 + 44);
		*(int*)((byte*)b + 48) = *(int*)((byte*)A_0 + 48);
		*(int*)((byte*)b + 52) = *(int*)((byte*)A_0 + 52);
		*(int*)((byte*)b + 56) = *(int*)((byte*)A_0 + 56);
		*(int*)((byte*)b + 60) = *(int*)((byte*)A_0 + 60);
		*(int*)((byte*)b + 64) = *(int*)((byte*)A_0 + 64);
		*(int*)((byte*)b + 68) = *(int*)((byte*)A_0 + 68);
		*(int*)((byte*)b + 72) = *(int*)((byte*)A_0 + 72);
		*(int*)((byte*)b + 76) = *(int*)((byte*)A_0 + 76);
		*(int*)((byte*)b + 80) = *(int*)((byte*)A_0 + 80);
		*(int*)((byte*)b + 84) = *(int*)((byte*)A_0 + 84);
		*(int*)((byte*)b + 88) = *(int*)((byte*)A_0 + 88);
		*(int*)((byte*)b + 92) = *(int*)((byte*)A_0 + 92);
		*(int*)((byte*)b + 96) = *(int*)((byte*)A_0 + 96);
		*(int*)((byte*)b + 100) = *(int*)((byte*)A_0 + 100);
		*(int*)((byte*)b + 104) = *(int*)((byte*)A_0 + 104);
		*(int*)((byte*)b + 108) = *(int*)((byte*)A_0 + 108);
		*(int*)((byte*)b + 112) = *(int*)((byte*)A_0 + 112);
		*(int*)((byte*)b + 116) = *(int*)((byte*)A_0 + 116);
		*(int*)((byte*)b + 120) = *(int*)((byte*)A_0 + 120);
		*(int*)((byte*)b + 124) = *(int*)((byte*)A_0 + 124);
		*(int*)((byte*)b + 128) = *(int*)((byte*)A_0 + 128);
		*(int*)((byte*)b + 132) = *(int*)((byte*)A_0 + 132);
		Module1.DeepCopyOwnedBlockPointer((tz*)((byte*)b + 136), (tz*)((byte*)A_0 + 136));
		return b;
	}

	/// <summary>
	/// Null-checks the owned pointer held in the first word before passing it with flag 3 to
	/// DeleteOwnedBlock.
	/// </summary>
	internal unsafe static void DestroyOwnedBlockPointer(tz* b)
	{
		ks* ptr = *(ks**)b;
		if (ptr != null)
		{
			Module1.DeleteOwnedBlock(ptr, 3u);
		}
	}

	/// <summary>
	/// Allocates 20 bytes through AllocateMemory and stores the pointer in the first word; DestroyOwnedBlock releases it
	/// through FreeMemory.
	/// </summary>
	internal unsafe static ks* ConstructOwnedBlock(ks* b)
	{
		*(void**)b = Module1.AllocateMemory(20u);
		return b;
	}

	/// <summary>
	/// The stored pointer is left as is after FreeMemory, so the same block must not be destroyed
	/// twice.
	/// </summary>
	internal unsafe static void DestroyOwnedBlock(ks* b)
	{
		Module1.FreeMemory(*(void**)b);
	}

	/// <summary>
	/// Disposes the vector through DisposeStringVector, then deletes b only when bit 0 of A_0 is
	/// set, and returns b in both cases.
	/// </summary>
	internal unsafe static void* ScalarDeleteStringVector(std.rs* b, uint A_0)
	{
		Module1.DisposeStringVector(b);
		if ((A_0 & 1u) != 0u)
		{
			Module1.delete(b);
		}
		return b;
	}

	/// <summary>
	/// Zeroes the three 32-bit words at offsets 0, 4 and 8, which is everything this constructor
	/// sets.
	/// </summary>
	internal unsafe static std.rs* ConstructStringVector(std.rs* b)
	{
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)b + 8) = 0;
		return b;
	}

	/// <summary>
	/// Copies seven member blocks in order, at offsets 0, 1048, 2500, 6276, 8684, 9732 and 12480,
	/// each through its own copy routine. The blocks at 0 and 8684 share one routine, and the
	/// any-IMP blocks at 9732 and 12480, 2748 bytes apart, share another.
	/// </summary>
	internal unsafe static CSetOfStatistics* CopySetOfStatistics(CSetOfStatistics* b, CSetOfStatistics* A_0)
	{
		Module1.CopyScoreTypeStatistics((CScoreTypeSetOfStatistics*)b, (CScoreTypeSetOfStatistics*)A_0);
		// The rubber block sits at 1048; its own fields start at relative offset 1048 inside it,
		// so they land at absolute offset 2096 in the set.
		Module1.CopyRubberScoreTypeStatistics((CRubberScoreTypeSetOfStatistics*)((byte*)b + 1048), (CRubberScoreTypeSetOfStatistics*)((byte*)A_0 + 1048));
		Module1.CopyDuplicateStatistics((CDuplicateScoreTypeSetOfStatistics*)((byte*)b + 2500), (CDuplicateScoreTypeSetOfStatistics*)((byte*)A_0 + 2500));
		Module1.CopyMatchpointStatistics((CMatchpointScoreTypeSetOfStatistics*)((byte*)b + 6276), (CMatchpointScoreTypeSetOfStatistics*)((byte*)A_0 + 6276));
		Module1.CopyScoreTypeStatistics((CScoreTypeSetOfStatistics*)((byte*)b + 8684), (CScoreTypeSetOfStatistics*)((byte*)A_0 + 8684));
		Module1.CopyAnyIMPStatistics((CAnyIMPScoreTypeSetOfStatistics*)((byte*)b + 9732), (CAnyIMPScoreTypeSetOfStatistics*)((byte*)A_0 + 9732));
		Module1.CopyAnyIMPStatistics((CAnyIMPScoreTypeSetOfStatistics*)((byte*)b + 12480), (CAnyIMPScoreTypeSetOfStatistics*)((byte*)A_0 + 12480));
		return b;
	}

	/// <summary>
	/// Copies the score-type base first, then the 17 ints at offsets 1048 through 1112 one by one,
	/// then the contract-and-result block.
	/// </summary>
	internal unsafe static CRubberScoreTypeSetOfStatistics* CopyRubberScoreTypeStatistics(CRubberScoreTypeSetOfStatistics* b, CRubberScoreTypeSetOfStatistics* A_0)
	{
		Module1.CopyScoreTypeStatistics((CScoreTypeSetOfStatistics*)b, (CScoreTypeSetOfStatistics*)A_0);
		*(int*)((byte*)b + 1048) = *(int*)((byte*)A_0 + 1048);
		*(int*)((byte*)b + 1052) = *(int*)((byte*)A_0 + 1052);
		*(int*)((byte*)b + 1056) = *(int*)((byte*)A_0 + 1056);
		*(int*)((byte*)b + 1060) = *(int*)((byte*)A_0 + 1060);
		*(int*)((byte*)b + 1064) = *(int*)((byte*)A_0 + 1064);
		*(int*)((byte*)b + 1068) = *(int*)((byte*)A_0 + 1068);
		*(int*)((byte*)b + 1072) = *(int*)((byte*)A_0 + 1072);
		*(int*)((byte*)b + 1076) = *(int*)((byte*)A_0 + 1076);
		*(int*)((byte*)b + 1080) = *(int*)((byte*)A_0 + 1080);
		*(int*)((byte*)b + 1084) = *(int*)((byte*)A_0 + 1084);
		*(int*)((byte*)b + 1088) = *(int*)((byte*)A_0 + 1088);
		*(int*)((byte*)b + 1092) = *(int*)((byte*)A_0 + 1092);
		*(int*)((byte*)b + 1096) = *(int*)((byte*)A_0 + 1096);
		*(int*)((byte*)b + 1100) = *(int*)((byte*)A_0 + 1100);
		*(int*)((byte*)b + 1104) = *(int*)((byte*)A_0 + 1104);
		*(int*)((byte*)b + 1108) = *(int*)((byte*)A_0 + 1108);
		*(int*)((byte*)b + 1112) = *(int*)((byte*)A_0 + 1112);
		// 1116 is the first offset after the last int copied, since 1112 + 4 = 1116.
		Module1.CopyContractAndResultStatistics((CContractAndResultSetOfStatistics*)((byte*)b + 1116), (CContractAndResultSetOfStatistics*)((byte*)A_0 + 1116));
		return b;
	}
}
