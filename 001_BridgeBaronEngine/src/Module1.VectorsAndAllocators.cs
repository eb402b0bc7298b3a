/*
 * Supplies the 32-bit vector and allocator helpers for six element kinds: CMeaning records of 112
 * bytes, strings of 24 bytes, sScreenElement records of 84 bytes, pair-score rows and
 * sPairNumberAndScore entries of 12 bytes each, and sExpertPlay records of 380 bytes. Each vector
 * is three 32-bit addresses: first element at offset 0, one past the last element at offset 4, and
 * end of capacity at offset 8. Size is therefore (offset 4 minus offset 0) divided by the element
 * size. Storage and Val constructors zero all three addresses, and Tidy functions free the block,
 * destroying elements first for the kinds that need it, then zero the addresses again. Allocate
 * functions return raw blocks guarded by a per-type count limit, while the allocator construct,
 * select and rebind helpers only return a pointer. ConstructFlags and DestroyFlags separately own
 * a small heap block of four bool flags.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Writes one 4-byte block holding the four flags, one byte each in order 0 to 3, and stores
	/// its address in the first 4 bytes of b. DestroyFlags hands that same address to FreeMemory, so each
	/// construct pairs with exactly one destroy.
	/// </summary>
	internal static unsafe ln* ConstructFlags(ln* b, [MarshalAs(UnmanagedType.U1)] bool flag0, [MarshalAs(UnmanagedType.U1)] bool flag1, [MarshalAs(UnmanagedType.U1)] bool flag2, [MarshalAs(UnmanagedType.U1)] bool flag3)
	{
		// The caller's b receives only the block's address; the flags themselves live in the new
		// 4-byte block, so reading them means dereferencing the stored address first.
		void* ptr = AllocateMemory(4u);
		*(int*)b = (int)ptr;
		*(bool*)ptr = flag0;
		*(bool*)((nint)ptr + 1) = flag1;
		*(bool*)((nint)ptr + 2) = flag2;
		*(bool*)((nint)ptr + 3) = flag3;
		return b;
	}

	internal static unsafe void DestroyFlags(ln* b)
	{
		// b itself is not cleared, so the stored address must not be read or freed again after
		// this call.
		FreeMemory(*(int*)b);
	}

	internal static unsafe void DestroyStringVector(std.rs* b)
	{
		// TidyStringVector zeroes the three addresses after freeing, so a second destroy on the
		// same vector does nothing.
		TidyStringVector(b);
	}

	internal static unsafe void DestroyPairScoreVector(std.rq* b)
	{
		// The block is released without a per-element pass, because DestroyPairScoreVectorRange
		// has nothing to do for sPairNumberAndScore entries.
		TidyPairScoreVector(b);
	}

	internal static unsafe uint PairScoreVectorSize(std.rq* b)
	{
		// Byte span from first to last divided by the 12-byte entry size. For example, first at
		// 1000 and last at 1036 give 36 / 12 = 3 entries.
		return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 12);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PairScoreVectorEmpty(std.rq* b)
	{
		// Only first and last are compared, so a vector with a reserved but unused block still
		// reports empty.
		return *(int*)b == *(int*)((nint)b + 4);
	}

	/// <summary>
	/// With all three addresses zero there is no buffer: size, capacity and unused capacity all
	/// compute to 0, and TidyExpertPlayVector skips the vector entirely.
	/// </summary>
	internal static unsafe std.rw* ConstructExpertPlayVector(std.rw* b)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	/// <summary>
	/// Appends a copy of *_Val at last and then advances last by one 380-byte record. _Val may
	/// point into this vector's own buffer, and that case is handled separately so the source can
	/// be found again after a reserve.
	/// </summary>
	internal static unsafe void ExpertPlayVectorPushBack(std.rw* b, sExpertPlay* _Val)
	{
		// last is read before any reserve, and it is only used for the inside test and the full
		// check, both of which run before the buffer can move.
		uint last = (uint)(*(int*)((nint)b + 4));
		// Same test as ExpertPlayVectorInside: true only when first <= _Val < last.
		bool inside = !((nuint)(nint)_Val >= last) && !((uint)(*(int*)b) > (nuint)(nint)_Val);
		if (inside)
		{
			// The position is saved as an index rather than an address, because
			// ExpertPlayVectorReserve may move the elements to a new block and leave _Val pointing
			// at the old one. Example: _Val at first + 760 gives index 2.
			nint index = ((nint)_Val - *(int*)b) / 380;
			// The buffer is full when last equals the end of capacity (offset 8). ExpertPlayVectorReserve is asked for
			// room for one more before any write.
			if ((int)last == *(int*)((nint)b + 8))
			{
				ExpertPlayVectorReserve(b, 1u);
			}
			// Rebuilds the source from the current first address, so index 2 becomes first + 760
			// in whichever block now holds the elements.
			sExpertPlay* source = (sExpertPlay*)(index * 380 + *(int*)b);
			// The destination is the current last, which after the reserve has at least one free
			// 380-byte slot.
			sExpertPlay* ptr = (sExpertPlay*)*(int*)((nint)b + 4);
			sExpertPlay* ptr2 = ptr;
			bool flag = false;
			try
			{
				if (ptr != null)
				{
					ConstructExpertPlayRecord(ptr, source);
				}
				// The flag is set only after ConstructExpertPlayRecord returns. The finally block can then tell a
				// completed copy from one that threw.
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					delete((void*)ptr2, (void*)ptr);
				}
			}
			*(int*)((nint)b + 4) = *(int*)((nint)b + 4) + 380;
		}
		else
		{
			// When _Val lies outside the buffer, its address stays valid across the reserve, so it
			// is used directly as the source.
			if ((int)last == *(int*)((nint)b + 8))
			{
				ExpertPlayVectorReserve(b, 1u);
			}
			sExpertPlay* ptr = (sExpertPlay*)*(int*)((nint)b + 4);
			sExpertPlay* ptr2 = ptr;
			bool flag = false;
			try
			{
				if (ptr != null)
				{
					ConstructExpertPlayRecord(ptr, _Val);
				}
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					delete((void*)ptr2, (void*)ptr);
				}
			}
			*(int*)((nint)b + 4) = *(int*)((nint)b + 4) + 380;
		}
	}

	internal static unsafe void DestroyExpertPlayVector(std.rw* b)
	{
		// The block is freed with no per-element destructor pass for sExpertPlay records.
		TidyExpertPlayVector(b);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IntVectorEmpty(std.jd* b)
	{
		// Reads only offsets 0 and 4; the capacity at offset 8 does not affect the result.
		return *(int*)b == *(int*)((nint)b + 4);
	}

	/// <summary>
	/// The body is empty, so neither b nor source is changed.
	/// </summary>
	internal static unsafe void InitializeEmpty(std.ls* b, std.lt* source)
	{
	}

	/// <summary>
	/// Replaces the contents of b with _Newstr. TidyStringBuffer runs first on b, and the character data is then
	/// handed to InitializeStringBuffer with the length read from offset 16.
	/// </summary>
	internal static unsafe void AssignString(std.je* b, std.bo* _Newstr)
	{
		TidyStringBuffer(b);
		sbyte* text;
		// In the source string, offset 16 holds the length and offset 20 the capacity.
		uint length = (uint)(*(int*)((nint)_Newstr + 16));
		// With a capacity of 16 or more, the characters sit in a separate block whose address is
		// at offset 0. Below 16, they are stored inline from the start of _Newstr itself.
		if (16u <= (uint)(*(int*)((nint)_Newstr + 20)))
		{
			text = (sbyte*)*(int*)_Newstr;
		}
		else
		{
			text = (sbyte*)_Newstr;
		}
		// The value at offset 60 of b is read after TidyStringBuffer has run and is passed on
		// unchanged.
		InitializeStringBuffer(b, text, length, *(int*)((nint)b + 60));
	}

	/// <summary>
	/// Iterators for these vectors hold a single 32-bit address, so begin simply copies offset 0
	/// into p.
	/// </summary>
	internal static unsafe std.rl* CMeaningVectorBegin(std.hv* b, std.rl* p)
	{
		*(int*)p = *(int*)b;
		return p;
	}

	internal static unsafe std.rl* CMeaningVectorEnd(std.hv* b, std.rl* p)
	{
		*(int*)p = *(int*)((nint)b + 4);
		return p;
	}

	/// <summary>
	/// For example, a 336-byte span gives 336 / 112 = 3 CMeaning records.
	/// </summary>
	internal static unsafe uint CMeaningVectorSize(std.hv* b)
	{
		return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 112);
	}

	/// <summary>
	/// Calls DestroyCMeaning on each 112-byte record in [_First, _Last); equal bounds destroy
	/// nothing. The loop stops only on exact equality, so _Last must be _First plus a whole number
	/// of records.
	/// </summary>
	internal static unsafe void DestroyCMeaningVectorRange(std.hv* b, CMeaning* _First, CMeaning* _Last)
	{
		CMeaning* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				DestroyCMeaning(ptr);
				ptr = (CMeaning*)((nint)ptr + 112);
			}
			while (ptr != _Last);
		}
	}

	/// <summary>
	/// Runs OrphanAllIterators and destroys each element before the single block is freed. Afterwards all three
	/// pointers are zeroed, so a second call or a later size query sees an empty vector. A null
	/// begin pointer is treated as already empty.
	/// </summary>
	internal static unsafe void TidyCMeaningVector(std.hv* b)
	{
		if (*(int*)b != 0)
		{
			// Iterators are orphaned before the elements they could refer to are destroyed.
			OrphanAllIterators((std._Container_base0*)b);
			DestroyCMeaningVectorRange(b, (CMeaning*)*(int*)b, (CMeaning*)*(int*)((nint)b + 4));
			delete(*(int*)b);
			*(int*)b = 0;
			*(int*)((nint)b + 4) = 0;
			*(int*)((nint)b + 8) = 0;
		}
	}

	/// <summary>
	/// Zeroes first, last and capacity; the allocator argument carries no state and is not read.
	/// </summary>
	internal static unsafe std.lw* ConstructCMeaningStorage(std.lw* b, std.mr* allocator)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	/// <summary>
	/// Returns p unchanged, because the allocator has no state to copy into it.
	/// </summary>
	internal static unsafe std.lx* CMeaningStorageAllocator(std.lw* b, std.lx* p)
	{
		return p;
	}

	internal static unsafe std.lx* CopyCMeaningAllocator(std.lx* b, std.lx* p)
	{
		return p;
	}

	/// <summary>
	/// A single delete frees the whole block, so _Count is not needed.
	/// </summary>
	internal static unsafe void DeallocateCMeanings(std.lx* b, CMeaning* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.rm* StringVectorBegin(std.rs* b, std.rm* p)
	{
		*(int*)p = *(int*)b;
		return p;
	}

	internal static unsafe std.rm* StringVectorEnd(std.rs* b, std.rm* p)
	{
		*(int*)p = *(int*)((nint)b + 4);
		return p;
	}

	internal static unsafe uint StringVectorSize(std.rs* b)
	{
		// 24 bytes per string, so a 72-byte span holds 3 strings.
		return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 24);
	}

	/// <summary>
	/// Follows the TidyCMeaningVector pattern, with DestroyStringVectorRange releasing each
	/// string's own storage before the array block is freed.
	/// </summary>
	internal static unsafe void TidyStringVector(std.rs* b)
	{
		if (*(int*)b != 0)
		{
			OrphanAllIterators((std._Container_base0*)b);
			DestroyStringVectorRange(b, (std.bo*)*(int*)b, (std.bo*)*(int*)((nint)b + 4));
			delete(*(int*)b);
			*(int*)b = 0;
			*(int*)((nint)b + 4) = 0;
			*(int*)((nint)b + 8) = 0;
		}
	}

	internal static unsafe std.rx* ConstructStringStorage(std.rx* b, std.ry* allocator)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe std.rz* StringStorageAllocator(std.rx* b, std.rz* p)
	{
		return p;
	}

	internal static unsafe std.rz* CopyStringAllocator(std.rz* b, std.rz* p)
	{
		return p;
	}

	internal static unsafe std.rn* ScreenElementVectorBegin(std.ru* b, std.rn* p)
	{
		*(int*)p = *(int*)b;
		return p;
	}

	internal static unsafe std.rn* ScreenElementVectorEnd(std.ru* b, std.rn* p)
	{
		*(int*)p = *(int*)((nint)b + 4);
		return p;
	}

	internal static unsafe uint ScreenElementVectorSize(std.ru* b)
	{
		// 84 bytes per sScreenElement, so a 168-byte span holds 2 elements.
		return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 84);
	}

	/// <summary>
	/// Destroys each element through DestroyScreenElementVectorRange, then frees the block and
	/// zeroes the three addresses; a zero first address skips all of this.
	/// </summary>
	internal static unsafe void TidyScreenElementVector(std.ru* b)
	{
		if (*(int*)b != 0)
		{
			OrphanAllIterators((std._Container_base0*)b);
			DestroyScreenElementVectorRange(b, (sScreenElement*)*(int*)b, (sScreenElement*)*(int*)((nint)b + 4));
			delete(*(int*)b);
			*(int*)b = 0;
			*(int*)((nint)b + 4) = 0;
			*(int*)((nint)b + 8) = 0;
		}
	}

	internal static unsafe std.sc* ConstructScreenElementStorage(std.sc* b, std.sd* allocator)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe std.se* ScreenElementStorageAllocator(std.sc* b, std.se* p)
	{
		return p;
	}

	internal static unsafe std.se* CopyScreenElementAllocator(std.se* b, std.se* p)
	{
		return p;
	}

	internal static unsafe std.ro* PairScoreTableBegin(std.rv* b, std.ro* p)
	{
		*(int*)p = *(int*)b;
		return p;
	}

	internal static unsafe std.ro* PairScoreTableEnd(std.rv* b, std.ro* p)
	{
		*(int*)p = *(int*)((nint)b + 4);
		return p;
	}

	internal static unsafe uint PairScoreTableSize(std.rv* b)
	{
		// Each row is itself a 12-byte pair-score vector of three addresses, so the table's size
		// is its span divided by 12.
		return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 12);
	}

	/// <summary>
	/// Every row is tidied first so that each row's own entry block is freed; freeing only the row
	/// array would leave those blocks allocated.
	/// </summary>
	internal static unsafe void TidyPairScoreTable(std.rv* b)
	{
		if (*(int*)b != 0)
		{
			OrphanAllIterators((std._Container_base0*)b);
			DestroyPairScoreTableRange(b, (std.rq*)*(int*)b, (std.rq*)*(int*)((nint)b + 4));
			delete(*(int*)b);
			*(int*)b = 0;
			*(int*)((nint)b + 4) = 0;
			*(int*)((nint)b + 8) = 0;
		}
	}

	internal static unsafe std.sh* ConstructPairScoreTableStorage(std.sh* b, std.si* allocator)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe std.sj* PairScoreTableStorageAllocator(std.sh* b, std.sj* p)
	{
		return p;
	}

	internal static unsafe std.sj* CopyPairScoreTableAllocator(std.sj* b, std.sj* p)
	{
		return p;
	}

	internal static unsafe std.rp* PairScoreVectorBegin(std.rq* b, std.rp* p)
	{
		*(int*)p = *(int*)b;
		return p;
	}

	internal static unsafe std.rp* PairScoreVectorEnd(std.rq* b, std.rp* p)
	{
		*(int*)p = *(int*)((nint)b + 4);
		return p;
	}

	/// <summary>
	/// Entries get no per-element pass here; only the block is freed and the three addresses are
	/// zeroed.
	/// </summary>
	internal static unsafe void TidyPairScoreVector(std.rq* b)
	{
		if (*(int*)b != 0)
		{
			OrphanAllIterators((std._Container_base0*)b);
			delete(*(int*)b);
			*(int*)b = 0;
			*(int*)((nint)b + 4) = 0;
			*(int*)((nint)b + 8) = 0;
		}
	}

	internal static unsafe std.sm* ConstructPairScoreStorage(std.sm* b, std.sn* allocator)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe std.so* PairScoreStorageAllocator(std.sm* b, std.so* p)
	{
		return p;
	}

	internal static unsafe std.so* CopyPairScoreAllocator(std.so* b, std.so* p)
	{
		return p;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ExpertPlayVectorInside(std.rw* b, sExpertPlay* _Ptr)
	{
		// Addresses are compared as unsigned values, and a pointer equal to last, one past the
		// end, counts as outside.
		return !((nuint)(nint)_Ptr >= (uint)(*(int*)((nint)b + 4))) && !((uint)(*(int*)b) > (nuint)(nint)_Ptr);
	}

	/// <summary>
	/// Frees the 380-byte record block directly, with no per-element destruction step.
	/// </summary>
	internal static unsafe void TidyExpertPlayVector(std.rw* b)
	{
		if (*(int*)b != 0)
		{
			OrphanAllIterators((std._Container_base0*)b);
			delete(*(int*)b);
			*(int*)b = 0;
			*(int*)((nint)b + 4) = 0;
			*(int*)((nint)b + 8) = 0;
		}
	}

	/// <summary>
	/// The body is empty, so no sExpertPlay record is destroyed here.
	/// </summary>
	internal static unsafe void DestroyExpertPlays(std.rw* b, sExpertPlay* first, sExpertPlay* last)
	{
	}

	internal static unsafe std.sr* ConstructExpertPlayBaseAllocator(std.sr* b)
	{
		return b;
	}

	internal static unsafe std.st* ConstructExpertPlayStorage(std.st* b, std.sr* allocator)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe std.su* ExpertPlayStorageAllocator(std.st* b, std.su* p)
	{
		return p;
	}

	internal static unsafe uint CMeaningVectorMaxSize(std.hv* b)
	{
		// This is the largest count whose byte size fits in 32 bits: 38347922 × 112 =
		// 4,294,967,264, and one more record would pass 4,294,967,295.
		return 38347922u;
	}

	internal static unsafe void ReleaseCMeanings(std.mr* b, CMeaning* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.lx* ConstructCMeaningAllocator(std.lx* b)
	{
		return b;
	}

	internal static unsafe std.lx* ConstructCMeaningAllocator(std.lx* b, std.mr* _Right)
	{
		return b;
	}

	internal static unsafe CMeaning* AllocateCMeanings(std.lx* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (38347922u >= _Count)
			{
				ptr = @new(_Count * 112u);
			}
			if (ptr == null)
			{
				// If ThrowOutOfMemory returns, the caller receives null.
				ThrowOutOfMemory();
				return null;
			}
		}
		return (CMeaning*)ptr;
	}

	internal static unsafe std.mr* RebindCMeaningAllocator(std.mr* b, std.mr* _Al)
	{
		return b;
	}

	internal static unsafe std.sx* ConstructCMeaningVal(std.sx* b)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe uint StringVectorMaxSize(std.rs* b)
	{
		// 178956970 × 24 = 4,294,967,280, which is the last string count whose byte size fits in
		// 32 bits.
		return 178956970u;
	}

	/// <summary>
	/// Releases each string through TidyString with the arguments true and 0, stepping 24 bytes at
	/// a time until _Last is reached exactly.
	/// </summary>
	internal static unsafe void DestroyStringVectorRange(std.rs* b, std.bo* _First, std.bo* _Last)
	{
		std.bo* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				TidyString(ptr, true, 0u);
				ptr = (std.bo*)((nint)ptr + 24);
			}
			while (ptr != _Last);
		}
	}

	internal static unsafe std.rz* ConstructStringAllocator(std.rz* b)
	{
		return b;
	}

	internal static unsafe std.rz* ConstructStringAllocator(std.rz* b, std.ry* _Right)
	{
		return b;
	}

	internal static unsafe std.bo* AllocateStrings(std.rz* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (178956970u >= _Count)
			{
				ptr = @new(_Count * 24u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (std.bo*)ptr;
	}

	/// <summary>
	/// A single delete frees the block; the count is not used.
	/// </summary>
	internal static unsafe void DeallocateStrings(std.rz* b, std.bo* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.ry* RebindStringAllocator(std.ry* b, std.ry* _Al)
	{
		return b;
	}

	internal static unsafe std.tb* ConstructStringVal(std.tb* b)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe uint ScreenElementVectorMaxSize(std.ru* b)
	{
		// 51130563 × 84 = 4,294,967,292 fits in 32 bits, but one more element would not.
		return 51130563u;
	}

	internal static unsafe void DestroyScreenElementVectorRange(std.ru* b, sScreenElement* _First, sScreenElement* _Last)
	{
		sScreenElement* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				DestroyScreenElement(ptr);
				ptr = (sScreenElement*)((nint)ptr + 84);
			}
			while (ptr != _Last);
		}
	}

	internal static unsafe std.se* ConstructScreenElementAllocator(std.se* b)
	{
		return b;
	}

	internal static unsafe std.se* ConstructScreenElementAllocator(std.se* b, std.sd* _Right)
	{
		return b;
	}

	internal static unsafe sScreenElement* AllocateScreenElements(std.se* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (51130563u >= _Count)
			{
				ptr = @new(_Count * 84u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sScreenElement*)ptr;
	}

	internal static unsafe void DeallocateScreenElements(std.se* b, sScreenElement* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.sd* RebindScreenElementAllocator(std.sd* b, std.sd* _Al)
	{
		return b;
	}

	internal static unsafe std.tg* ConstructScreenElementVal(std.tg* b)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe uint PairScoreTableMaxSize(std.rv* b)
	{
		// 357913941 × 12 = 4,294,967,292. This limit is shared by rows and pair-score entries
		// because both are 12 bytes.
		return 357913941u;
	}

	/// <summary>
	/// Tidies each 12-byte row so that its entry block is freed; the row array itself is left for
	/// the caller to release.
	/// </summary>
	internal static unsafe void DestroyPairScoreTableRange(std.rv* b, std.rq* _First, std.rq* _Last)
	{
		std.rq* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				TidyPairScoreVector(ptr);
				ptr = (std.rq*)((nint)ptr + 12);
			}
			while (ptr != _Last);
		}
	}

	internal static unsafe std.sj* ConstructPairScoreTableAllocator(std.sj* b)
	{
		return b;
	}

	internal static unsafe std.sj* ConstructPairScoreTableAllocator(std.sj* b, std.si* _Right)
	{
		return b;
	}

	internal static unsafe std.rq* AllocatePairScoreRows(std.sj* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (357913941u >= _Count)
			{
				ptr = @new(_Count * 12u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (std.rq*)ptr;
	}

	internal static unsafe void DeallocatePairScoreRows(std.sj* b, std.rq* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.si* RebindPairScoreTableAllocator(std.si* b, std.si* _Al)
	{
		return b;
	}

	internal static unsafe std.tk* ConstructPairScoreTableVal(std.tk* b)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe uint PairScoreVectorMaxSize(std.rq* b)
	{
		return 357913941u;
	}

	/// <summary>
	/// The body is empty: pair-score entries receive no per-element destruction.
	/// </summary>
	internal static unsafe void DestroyPairScoreVectorRange(std.rq* b, sPairNumberAndScore* _First, sPairNumberAndScore* _Last)
	{
	}

	internal static unsafe std.so* ConstructPairScoreAllocator(std.so* b)
	{
		return b;
	}

	internal static unsafe std.so* ConstructPairScoreAllocator(std.so* b, std.sn* _Right)
	{
		return b;
	}

	/// <summary>
	/// Uses the same zero, limit and null checks as the other allocators, with a 12-byte element
	/// size.
	/// </summary>
	internal static unsafe sPairNumberAndScore* AllocatePairScores(std.so* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (357913941u >= _Count)
			{
				ptr = @new(_Count * 12u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sPairNumberAndScore*)ptr;
	}

	internal static unsafe void DeallocatePairScores(std.so* b, sPairNumberAndScore* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.sn* RebindPairScoreAllocator(std.sn* b, std.sn* _Al)
	{
		return b;
	}

	internal static unsafe std.tp* ConstructPairScoreVal(std.tp* b)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	internal static unsafe uint ExpertPlayVectorUnusedCapacity(std.rw* b)
	{
		// Counts the free slots between last and end of capacity. For example, 1140 spare bytes
		// give room for 3 more records.
		return (uint)((*(int*)((nint)b + 8) - *(int*)((nint)b + 4)) / 380);
	}

	internal static unsafe uint ExpertPlayVectorSize(std.rw* b)
	{
		return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 380);
	}

	internal static unsafe uint ExpertPlayVectorMaxSize(std.rw* b)
	{
		// 11302545 × 380 = 4,294,967,100, which still fits in 32 bits.
		return 11302545u;
	}

	internal static unsafe void DestroyExpertPlayVectorRange(std.rw* b, sExpertPlay* _First, sExpertPlay* _Last)
	{
	}

	/// <summary>
	/// Grows the capacity by half again, but never returns less than _Count. Example: capacity 10
	/// gives half 5 and grown 15, so a request for 12 returns 15 and a request for 20 returns 20.
	/// </summary>
	internal static unsafe uint ExpertPlayVectorGrowTo(std.rw* b, uint _Count)
	{
		// Capacity runs from first to end of capacity, not from first to last.
		uint capacity = (uint)((*(int*)((nint)b + 8) - *(int*)b) / 380);
		uint half = capacity >> 1;
		// Writing the test as a subtraction checks half + capacity > 11302545 without forming a
		// sum that could overflow. When the growth would pass the limit, grown is 0 and _Count is
		// returned as is.
		uint grown = ((11302545u - half < capacity) ? 0u : (half + capacity));
		return (grown >= _Count) ? grown : _Count;
	}

	internal static unsafe std.su* ConstructExpertPlayAllocator(std.su* b)
	{
		return b;
	}

	internal static unsafe void DeallocateExpertPlays(std.su* b, sExpertPlay* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.tq* ConstructExpertPlayVal(std.tq* b)
	{
		*(int*)b = 0;
		*(int*)((nint)b + 4) = 0;
		*(int*)((nint)b + 8) = 0;
		return b;
	}

	/// <summary>
	/// The iterator stores only the element address; _Pvector is not recorded.
	/// </summary>
	internal static unsafe std.rl* CMeaningIterator(std.rl* b, CMeaning* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)b = (int)_Parg;
		return b;
	}

	internal static unsafe std.rm* StringIterator(std.rm* b, std.bo* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)b = (int)_Parg;
		return b;
	}

	internal static unsafe std.rn* ScreenElementIterator(std.rn* b, sScreenElement* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)b = (int)_Parg;
		return b;
	}

	internal static unsafe std.ro* PairScoreTableIterator(std.ro* b, std.rq* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)b = (int)_Parg;
		return b;
	}

	internal static unsafe std.rp* PairScoreIterator(std.rp* b, sPairNumberAndScore* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)b = (int)_Parg;
		return b;
	}

	internal static unsafe std.mr* SelectCMeaningAllocator(std.mr* b, std.mr* p)
	{
		return p;
	}

	internal static unsafe std.mr* ConstructCMeaningBaseAllocator(std.mr* b)
	{
		return b;
	}

	/// <summary>
	/// Performs the same allocation as AllocateCMeanings, but through the base allocator type.
	/// </summary>
	internal static unsafe CMeaning* AllocateCMeaningsBase(std.mr* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (38347922u >= _Count)
			{
				ptr = @new(_Count * 112u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (CMeaning*)ptr;
	}

	internal static unsafe uint CMeaningAllocatorMaxSize(std.lx* b)
	{
		return 38347922u;
	}

	internal static unsafe std.ry* SelectStringAllocator(std.ry* b, std.ry* p)
	{
		return p;
	}

	internal static unsafe std.ry* ConstructStringBaseAllocator(std.ry* b)
	{
		return b;
	}

	[SpecialName]
	internal static unsafe std.ry* ConstructStringBaseAllocator(std.ry* b, std.ry* source)
	{
		return b;
	}

	internal static unsafe void ReleaseStrings(std.ry* b, std.bo* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.bo* AllocateStringsBase(std.ry* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (178956970u >= _Count)
			{
				ptr = @new(_Count * 24u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (std.bo*)ptr;
	}

	internal static unsafe uint StringAllocatorMaxSize(std.rz* b)
	{
		return 178956970u;
	}

	internal static unsafe std.sd* SelectScreenElementAllocator(std.sd* b, std.sd* p)
	{
		return p;
	}

	internal static unsafe std.sd* ConstructScreenElementBaseAllocator(std.sd* b)
	{
		return b;
	}

	[SpecialName]
	internal static unsafe std.sd* ConstructScreenElementBaseAllocator(std.sd* b, std.sd* source)
	{
		return b;
	}

	internal static unsafe void ReleaseScreenElements(std.sd* b, sScreenElement* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe sScreenElement* AllocateScreenElementsBase(std.sd* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (51130563u >= _Count)
			{
				ptr = @new(_Count * 84u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sScreenElement*)ptr;
	}

	internal static unsafe uint ScreenElementAllocatorMaxSize(std.se* b)
	{
		return 51130563u;
	}

	internal static unsafe std.si* SelectPairScoreTableAllocator(std.si* b, std.si* p)
	{
		return p;
	}

	internal static unsafe std.si* ConstructPairScoreTableBaseAllocator(std.si* b)
	{
		return b;
	}

	[SpecialName]
	internal static unsafe std.si* ConstructPairScoreTableBaseAllocator(std.si* b, std.si* source)
	{
		return b;
	}

	internal static unsafe void ReleasePairScoreRows(std.si* b, std.rq* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe std.rq* AllocatePairScoreRowsBase(std.si* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (357913941u >= _Count)
			{
				ptr = @new(_Count * 12u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (std.rq*)ptr;
	}

	internal static unsafe uint PairScoreTableAllocatorMaxSize(std.sj* b)
	{
		return 357913941u;
	}

	internal static unsafe std.sn* SelectPairScoreAllocator(std.sn* b, std.sn* p)
	{
		return p;
	}

	internal static unsafe std.sn* ConstructPairScoreBaseAllocator(std.sn* b)
	{
		return b;
	}

	[SpecialName]
	internal static unsafe std.sn* ConstructPairScoreBaseAllocator(std.sn* b, std.sn* source)
	{
		return b;
	}

	internal static unsafe void ReleasePairScores(std.sn* b, sPairNumberAndScore* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe sPairNumberAndScore* AllocatePairScoresBase(std.sn* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (357913941u >= _Count)
			{
				ptr = @new(_Count * 12u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sPairNumberAndScore*)ptr;
	}

	internal static unsafe uint PairScoreAllocatorMaxSize(std.so* b)
	{
		return 357913941u;
	}

	/// <summary>
	/// Counts all slots, used or not, measured from first to end of capacity.
	/// </summary>
	internal static unsafe uint ExpertPlayVectorCapacity(std.rw* b)
	{
		return (uint)((*(int*)((nint)b + 8) - *(int*)b) / 380);
	}

	internal static unsafe void ReleaseExpertPlays(std.sr* b, sExpertPlay* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe sExpertPlay* AllocateExpertPlays(std.su* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (11302545u >= _Count)
			{
				ptr = @new(_Count * 380u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sExpertPlay*)ptr;
	}

	internal static unsafe uint ExpertPlayAllocatorMaxSize(std.su* b)
	{
		return 11302545u;
	}

	/// <summary>
	/// Returns the same limit as CMeaningVectorMaxSize; _Al is not read.
	/// </summary>
	internal static unsafe uint CMeaningMaxCount(std.mr* _Al)
	{
		return 38347922u;
	}

	internal static unsafe uint StringMaxCount(std.ry* _Al)
	{
		return 178956970u;
	}

	internal static unsafe uint ScreenElementMaxCount(std.sd* _Al)
	{
		return 51130563u;
	}

	internal static unsafe uint PairScoreTableMaxCount(std.si* _Al)
	{
		return 357913941u;
	}

	internal static unsafe uint PairScoreMaxCount(std.sn* _Al)
	{
		return 357913941u;
	}

	/// <summary>
	/// Repeats the guards of AllocateExpertPlays through the base allocator type.
	/// </summary>
	internal static unsafe sExpertPlay* AllocateExpertPlaysBase(std.sr* b, uint _Count)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (11302545u >= _Count)
			{
				ptr = @new(_Count * 380u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sExpertPlay*)ptr;
	}

	internal static unsafe uint ExpertPlayMaxCount(std.sr* _Al)
	{
		return 11302545u;
	}

	/// <summary>
	/// Each base max-size function returns the fixed limit of its element kind without reading b.
	/// </summary>
	internal static unsafe uint CMeaningBaseMaxSize(std.mr* b)
	{
		return 38347922u;
	}

	internal static unsafe uint StringBaseMaxSize(std.ry* b)
	{
		return 178956970u;
	}

	internal static unsafe uint ScreenElementBaseMaxSize(std.sd* b)
	{
		return 51130563u;
	}

	internal static unsafe uint PairScoreTableBaseMaxSize(std.si* b)
	{
		return 357913941u;
	}

	internal static unsafe uint PairScoreBaseMaxSize(std.sn* b)
	{
		return 357913941u;
	}

	internal static unsafe uint ExpertPlayBaseMaxSize(std.sr* b)
	{
		return 11302545u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareLists(std.lt* _Left, std.lt* _Right)
	{
		// Always returns false, whatever the two lists hold.
		return false;
	}

	internal static unsafe int* CopyInts(int* _First, int* _Last, int* _Dest)
	{
		// Byte count rounded down to whole ints: 10 ints between the pointers give (40 >> 2) * 4 =
		// 40 bytes.
		uint count = (uint)(int)((((nint)_Last - (nint)_First) >> 2) * 4);
		// memmove copies correctly even when the source and destination ranges overlap.
		memmove((void*)_Dest, (void*)_First, count);
		// Returns one past the last int written, which is _Dest + 40 bytes in the example above.
		return (int*)((nint)_Dest + (int)count);
	}

	internal static unsafe int* CopyIntsTo(std.jd* b, int* _First, int* _Last, int* _Ptr)
	{
		uint count = (uint)(int)((((nint)_Last - (nint)_First) >> 2) * 4);
		// memmove returns its destination, so adding count gives the end of the ints copied into
		// _Ptr.
		return (int*)((nint)memmove((void*)_Ptr, (void*)_First, count) + (int)count);
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal static unsafe sExpertPlay* ForwardExpertPlay(sExpertPlay* _Val)
	{
		return _Val;
	}

	internal static unsafe sExpertPlay* ExpertPlayAddress(sExpertPlay* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copy-constructs *_V0 into the slot at _Ptr, and does nothing when _Ptr is null. The flag
	/// separates a completed copy from a throw inside ConstructExpertPlayRecord.
	/// </summary>
	internal static unsafe void ConstructExpertPlay(std.su* b, sExpertPlay* _Ptr, sExpertPlay* _V0)
	{
		sExpertPlay* ptr = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				ConstructExpertPlayRecord(_Ptr, _V0);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete((void*)ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Performs the same walk as DestroyCMeaningVectorRange without needing a vector; _Al is not
	/// read.
	/// </summary>
	internal static unsafe void DestroyCMeaningRange(CMeaning* _First, CMeaning* _Last, std.lx* _Al)
	{
		CMeaning* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				DestroyCMeaning(ptr);
				ptr = (CMeaning*)((nint)ptr + 112);
			}
			while (ptr != _Last);
		}
	}

	/// <summary>
	/// Releases each 24-byte string through TidyString; equal bounds release nothing.
	/// </summary>
	internal static unsafe void DestroyStringRange(std.bo* _First, std.bo* _Last, std.rz* _Al)
	{
		std.bo* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				TidyString(ptr, true, 0u);
				ptr = (std.bo*)((nint)ptr + 24);
			}
			while (ptr != _Last);
		}
	}

	/// <summary>
	/// Calls DestroyScreenElement on each 84-byte element in [_First, _Last).
	/// </summary>
	internal static unsafe void DestroyScreenElementRange(sScreenElement* _First, sScreenElement* _Last, std.se* _Al)
	{
		sScreenElement* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				DestroyScreenElement(ptr);
				ptr = (sScreenElement*)((nint)ptr + 84);
			}
			while (ptr != _Last);
		}
	}

	/// <summary>
	/// Tidies every row in the range, freeing each row's entry block while leaving the row slots
	/// themselves in place.
	/// </summary>
	internal static unsafe void DestroyPairScoreRowRange(std.rq* _First, std.rq* _Last, std.sj* _Al)
	{
		std.rq* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				TidyPairScoreVector(ptr);
				ptr = (std.rq*)((nint)ptr + 12);
			}
			while (ptr != _Last);
		}
	}

	/// <summary>
	/// The body is empty: no pair-score entry is destroyed.
	/// </summary>
	internal static unsafe void DestroyPairScoreRange(sPairNumberAndScore* _First, sPairNumberAndScore* _Last, std.so* _Al)
	{
	}

	/// <summary>
	/// The body is empty: no sExpertPlay record is destroyed.
	/// </summary>
	internal static unsafe void DestroyExpertPlayRange(sExpertPlay* _First, sExpertPlay* _Last, std.su* _Al)
	{
	}

	/// <summary>
	/// Uses the same guards as AllocateCMeanings; hint has no effect on where the block comes from.
	/// </summary>
	internal static unsafe CMeaning* AllocateCMeaningBuffer(uint _Count, CMeaning* hint)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (38347922u >= _Count)
			{
				ptr = @new(_Count * 112u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (CMeaning*)ptr;
	}

	/// <summary>
	/// A zero count yields null, and more than 178956970 strings leads to ThrowOutOfMemory.
	/// </summary>
	internal static unsafe std.bo* AllocateStringBuffer(uint _Count, std.bo* hint)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (178956970u >= _Count)
			{
				ptr = @new(_Count * 24u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (std.bo*)ptr;
	}

	internal static unsafe sScreenElement* AllocateScreenElementBuffer(uint _Count, sScreenElement* hint)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (51130563u >= _Count)
			{
				ptr = @new(_Count * 84u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sScreenElement*)ptr;
	}

	/// <summary>
	/// Guards row allocations with the same 12-byte limit used for pair-score entries.
	/// </summary>
	internal static unsafe std.rq* AllocatePairScoreRowBuffer(uint _Count, std.rq* hint)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (357913941u >= _Count)
			{
				ptr = @new(_Count * 12u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (std.rq*)ptr;
	}

	internal static unsafe sPairNumberAndScore* AllocatePairScoreBuffer(uint _Count, sPairNumberAndScore* hint)
	{
		void* ptr = null;
		if (_Count != 0u)
		{
			if (357913941u >= _Count)
			{
				ptr = @new(_Count * 12u);
			}
			if (ptr == null)
			{
				ThrowOutOfMemory();
				return null;
			}
		}
		return (sPairNumberAndScore*)ptr;
	}
}
