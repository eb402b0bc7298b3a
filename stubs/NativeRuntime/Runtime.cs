// Stand-in for the C++ runtime and standard library functions of the native engine that the
// Module1 files call: allocation, memmove, exceptions, string, vector, list and stream-buffer
// helpers, copy constructors and destructors. Pointers stay in the 32-bit slots of the x86
// layout the code fixes; nothing in a job calls these.
using System;

internal partial class Module1 {
    internal static int agx;

    // Allocation. AllocateMemory/FreeMemory take or give the address as an int where the caller stores it in one.
    internal static unsafe void* @new(uint size) { return NativeRuntime.@new(size); }
    internal static unsafe void delete(void* pointer) { NativeRuntime.delete(pointer); }
    internal static unsafe void delete(int pointer) { delete((void*)pointer); }
    internal static unsafe void* AllocateMemory(uint size) { return @new(size); }
    internal static unsafe int AllocateMemory(int size) { return (int)AllocateMemory((uint)size); }
    internal static unsafe void FreeMemory(void* pointer) { delete(pointer); }
    internal static unsafe void FreeMemory(int pointer) { delete((void*)pointer); }

    internal static unsafe void* memmove(void* dest, void* src, uint count) {
        Buffer.MemoryCopy(src, dest, count, count);
        return dest;
    }

    // Exceptions.
    internal static void ThrowOutOfMemory() { throw new OutOfMemoryException(); }
    /// <summary>
    /// The body is empty, so a message the exception owns is not freed here, whereas the MSVC
    /// std::exception destructor frees a message string it copied.
    /// </summary>
    internal static unsafe void DestroyException(std.exception* self) { }
    /// <summary>
    /// The exception_ptr is copied as plain bytes and no reference is counted, whereas a copy of
    /// std::exception_ptr shares ownership of the exception object and keeps it alive.
    /// </summary>
    internal static unsafe void __ExceptionPtrCopy(void* target, void* source) {
        *(std.exception_ptr*)target = *(std.exception_ptr*)source;
    }

    // Containers and iterators without checks.
    internal static unsafe void OrphanAllIterators(std._Container_base0* self) { }
    internal static unsafe void CopyIteratorProxy(std._Iterator_base12* self, std._Iterator_base12* _Right) { self->proxy = _Right->proxy; }

    // std::string: assign a count of characters, assign part of another string, tidy.
    internal static unsafe std.bo* AssignToString(std.bo* self, sbyte* _Ptr, uint _Count) {
        if (_Count > (uint)self->cap) {
            uint cap = _Count | 15;
            sbyte* buffer = (sbyte*)@new(cap + 1);
            memmove(buffer, _Ptr, _Count);
            TidyString(self, true, 0);
            self->ptr = (int)buffer;
            self->cap = (int)cap;
        } else {
            memmove(self->cap >= 16 ? (sbyte*)self->ptr : (sbyte*)self, _Ptr, _Count);
        }
        self->size = (int)_Count;
        (self->cap >= 16 ? (sbyte*)self->ptr : (sbyte*)self)[_Count] = 0;
        return self;
    }

    internal static unsafe std.bo* AssignToString(std.bo* self, std.bo* _Right, uint _Roff, uint _Count) {
        uint size = (uint)_Right->size;
        // An offset past the end throws the .NET ArgumentOutOfRangeException in this stub, whereas
        // std::string::assign throws std::out_of_range.
        if (_Roff > size) { throw new ArgumentOutOfRangeException(nameof(_Roff)); }
        sbyte* data = _Right->cap >= 16 ? (sbyte*)_Right->ptr : (sbyte*)_Right;
        return AssignToString(self, data + _Roff, Math.Min(_Count, size - _Roff));
    }

    internal static unsafe void TidyString(std.bo* self, bool _Built, uint _Newsize) {
        if (_Built && self->cap >= 16) {
            sbyte* heap = (sbyte*)self->ptr;
            if (_Newsize != 0) { memmove(self, heap, _Newsize); }
            delete(heap);
        }
        self->cap = 15;
        self->size = (int)_Newsize;
        ((sbyte*)self)[_Newsize] = 0;
    }

    internal static unsafe void TidyWideString(std.ca* self, bool _Built, uint _Newsize) {
        if (_Built && self->cap >= 8) {
            char* heap = (char*)self->ptr;
            if (_Newsize != 0) { memmove(self, heap, _Newsize * 2); }
            delete(heap);
        }
        self->cap = 7;
        self->size = (int)_Newsize;
        ((char*)self)[_Newsize] = '\0';
    }

    // Vectors (begin, last, end): copy the bytes, free the block and zero the slots, grow.
    private static unsafe void CopyVector(int* self, int* right) {
        uint bytes = (uint)(right[1] - right[0]);
        self[0] = self[1] = self[2] = 0;
        if (bytes != 0) {
            self[0] = (int)@new(bytes);
            memmove((void*)self[0], (void*)right[0], bytes);
            self[1] = self[2] = self[0] + (int)bytes;
        }
    }

    private static unsafe void FreeVector(int* self) {
        if (self[0] != 0) { delete(self[0]); self[0] = self[1] = self[2] = 0; }
    }

    internal static unsafe void CopyConstructIntVector(std.jd* self, std.jd* _Right) { CopyVector((int*)self, (int*)_Right); }
    internal static unsafe void CopyConstructPairScoreRow(std.rq* self, std.rq* _Right) { CopyVector((int*)self, (int*)_Right); }
    internal static unsafe void TidyIntVector(std.jd* self) { FreeVector((int*)self); }
    internal static unsafe void btt(std.lo* self) { FreeVector((int*)self); }
    internal static unsafe void DestroyPairScoreRow(std.rq* self) { FreeVector((int*)self); }
    internal static unsafe void DisposeStringVector(std.rs* self) { self->Dispose(); }

    internal static unsafe void ExpertPlayVectorReserve(std.rw* self, uint _Count) {
        uint size = (uint)(self->last - self->first) / 380, capacity = (uint)(self->end - self->first) / 380;
        if (capacity - size >= _Count) { return; }
        uint grown = Math.Max(capacity + capacity / 2, size + _Count);
        sExpertPlay* block = (sExpertPlay*)@new(grown * 380);
        // The elements reach the new block as raw bytes, and the old block is freed without a
        // destructor running for any element. std::vector instead constructs each element in the
        // new block and destroys the old ones.
        if (size != 0) { memmove(block, (void*)self->first, size * 380); }
        FreeVector((int*)self);
        self->first = (int)block;
        self->last = (int)(block + size);
        self->end = (int)(block + grown);
    }

    // Uninitialized copies of a range into raw storage; each returns the end of the copies.
    internal static unsafe CMeaning* CopyConstructCMeaningRange(std.rl _First, std.rl _Last, CMeaning* _Dest, std.lx* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        for (; _First.at != _Last.at; _First.at += 112, _Dest++) { CopyConstructCMeaning(_Dest, (CMeaning*)_First.at); }
        return _Dest;
    }

    internal static unsafe std.bo* CopyConstructStringRange(std.rm _First, std.rm _Last, std.bo* _Dest, std.rz* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        for (; _First.at != _Last.at; _First.at += 24, _Dest++) {
            TidyString(_Dest, false, 0);
            AssignToString(_Dest, (std.bo*)_First.at, 0, uint.MaxValue);
        }
        return _Dest;
    }

    internal static unsafe sScreenElement* CopyConstructScreenElementRange(std.rn _First, std.rn _Last, sScreenElement* _Dest, std.se* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        for (; _First.at != _Last.at; _First.at += 84, _Dest++) { CopyConstructScreenElement(_Dest, (sScreenElement*)_First.at); }
        return _Dest;
    }

    internal static unsafe std.rq* CopyConstructPairScoreRowRange(std.ro _First, std.ro _Last, std.rq* _Dest, std.sj* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        for (; _First.at != _Last.at; _First.at += 12, _Dest++) { CopyConstructPairScoreRow(_Dest, (std.rq*)_First.at); }
        return _Dest;
    }

    internal static unsafe sPairNumberAndScore* CopyConstructPairScoreRange(std.rp _First, std.rp _Last, sPairNumberAndScore* _Dest, std.so* _Al, std._Nonscalar_ptr_iterator_tag tag) {
        for (; _First.at != _Last.at; _First.at += 12, _Dest++) { *_Dest = *(sPairNumberAndScore*)_First.at; }
        return _Dest;
    }

    internal static unsafe sExpertPlay* CopyConstructExpertPlayRange(sExpertPlay* _First, sExpertPlay* _Last, sExpertPlay* _Dest, std.su* _Al, int unused, std._Nonscalar_ptr_iterator_tag tag) {
        for (; _First != _Last; _First++, _Dest++) { ConstructExpertPlayRecord(_Dest, _First); }
        return _Dest;
    }

    // A singly linked list: pop the head node.
    internal static unsafe void PopListFront(li* self) {
        mh* node = (mh*)self->head;
        self->head = node->next;
        if (self->head == 0) { self->tail = 0; }
        self->count--;
        delete(node);
    }

    // Vector-deleting destructors: the elements hold nothing, so only the block is freed.
    internal static unsafe void brz(std.de* self, uint flags) { if ((flags & 1) != 0) { delete(self); } }
    internal static unsafe void DeleteHandArray(tHand* self, uint flags) { if ((flags & 1) != 0) { delete(self); } }
    internal static unsafe void bsi(kz* self, uint flags) { if ((flags & 1) != 0) { delete(self); } }
    internal static unsafe void bsj(lb* self, uint flags) { if ((flags & 1) != 0) { delete(self); } }

    // Copy constructors and destructors of records that own nothing: bytes are copied.
    internal static unsafe void CopyConstructCMeaning(CMeaning* self, CMeaning* other) { *self = *other; }
    internal static unsafe void DestroyCMeaning(CMeaning* self) { }
    internal static unsafe void CopyConstructScreenElement(sScreenElement* self, sScreenElement* other) { *self = *other; }
    internal static unsafe void DestroyScreenElement(sScreenElement* self) { }
    internal static unsafe sExpertPlay* ConstructExpertPlayRecord(sExpertPlay* self, sExpertPlay* other) { return NativeEngine.ConstructExpertPlay(self, other); }
    internal static unsafe void DestroyHandEvaluation(sHandEvaluationData* self) { NativeEngine.DestroyHandEvaluationData(self); }
    internal static unsafe void DestroyMatch(CBridgeMatch* self) { NativeEngine.DestroyBridgeMatch(self); }
    internal static unsafe void AssignBlockAddress(jg* self, jg* other) { self->block = other->block; }
    internal static unsafe void CopyScoreTypeStatistics(CScoreTypeSetOfStatistics* self, CScoreTypeSetOfStatistics* other) { *self = *other; }
    internal static unsafe void CopyDuplicateStatistics(CDuplicateScoreTypeSetOfStatistics* self, CDuplicateScoreTypeSetOfStatistics* other) { *self = *other; }
    internal static unsafe void CopyMatchpointStatistics(CMatchpointScoreTypeSetOfStatistics* self, CMatchpointScoreTypeSetOfStatistics* other) { *self = *other; }
    internal static unsafe void CopyAnyIMPStatistics(CAnyIMPScoreTypeSetOfStatistics* self, CAnyIMPScoreTypeSetOfStatistics* other) { *self = *other; }
    internal static unsafe void CopyContractAndResultStatistics(CContractAndResultSetOfStatistics* self, CContractAndResultSetOfStatistics* other) { *self = *other; }

    // The owner of a 20-byte block (ks, built by ConstructOwnedBlock): empty, copied with its own block, deleted.
    internal static unsafe void ConstructOwnedBlockPointer(tz* self) { self->owned = null; }

    internal static unsafe void DeepCopyOwnedBlockPointer(tz* self, tz* other) {
        self->owned = null;
        if (other->owned != null) {
            self->owned = (ks*)@new((uint)sizeof(ks));
            self->owned->block = AllocateMemory(20u);
            memmove(self->owned->block, other->owned->block, 20);
        }
    }

    internal static unsafe void DeleteOwnedBlock(ks* self, uint flags) {
        FreeMemory(self->block);
        if ((flags & 1) != 0) { delete(self); }
    }

    // Streams: the ios parts hold nothing; the stream buffer's get area and the string buffer.
    internal static unsafe void DestroyStream(std.hu* self) { }
    internal static unsafe void DestroyIos(std.cr* self) { }
    internal static unsafe sbyte* StreamBufferReadStart(std.ci* self) { return self->gfirst; }
    internal static unsafe sbyte* StreamBufferReadPosition(std.ci* self) { return self->gnext; }
    internal static unsafe sbyte* StreamBufferReadEnd(std.ci* self) { return self->gend; }
    internal static unsafe sbyte* StreamBufferWritePosition(std.ci* self) { return self->pnext; }
    internal static unsafe void StreamBufferMoveReadPosition(std.ci* self, int count) { self->gnext += count; }

    internal static unsafe void StreamBufferSetReadArea(std.ci* self, sbyte* first, sbyte* next, int end) {
        self->gfirst = first;
        self->gnext = next;
        self->gend = (sbyte*)end;
    }

    internal static unsafe void TidyStringBuffer(std.je* self) {
        if ((self->mode & 1) != 0) { delete(self->buf.gfirst != null ? self->buf.gfirst : self->buf.pfirst); }
        self->buf = default(std.ci);
        self->seekhigh = 0;
        self->mode &= ~1;
    }

    internal static unsafe void InitializeStringBuffer(std.je* self, sbyte* text, uint count, int mode) {
        self->seekhigh = 0;
        self->mode = mode;
        if (count == 0 || (mode & 6) == 6) { return; }
        sbyte* buffer = (sbyte*)@new(count);
        memmove(buffer, text, count);
        self->seekhigh = (int)(buffer + count);
        if ((mode & 4) == 0) { StreamBufferSetReadArea(&self->buf, buffer, buffer, self->seekhigh); }
        if ((mode & 2) == 0) {
            self->buf.pfirst = buffer;
            self->buf.pnext = (mode & 16) != 0 ? buffer + count : buffer;
            self->buf.pend = buffer + count;
        }
        self->mode |= 1;
    }

    // The score of a played contract for the declaring side.
    internal static unsafe int DeclarerScore(ePlayer* declarer, int* contractLevel, eSuit* trumpSuit, int* tricksTaken, eContractDoubling* contractDoubling, bool* NSVul, bool* EWVul) {
        bool vulnerable = *(int*)declarer % 2 == 0 ? *NSVul : *EWVul;
        return Scoring.Duplicate(*contractLevel * 16 + *(int*)trumpSuit, *(int*)contractDoubling, vulnerable, *tricksTaken);
    }
}
