internal partial class Module1 {
    /// <summary>
    /// Copies the exception reference held by _Rhs into target through __ExceptionPtrCopy. It then
    /// returns target, so the call can be chained the way a copy constructor is.
    /// </summary>
    internal static unsafe std.exception_ptr* CopyExceptionPtr ( std.exception_ptr* target, std.exception_ptr* _Rhs ) {
        __ExceptionPtrCopy( ( void* ) ( target ), ( void* ) ( _Rhs ) );
        return target;
    }
    
    /// <summary>
    /// This placement form requests no memory. It returns _Where unchanged and ignores size, so the
    /// caller constructs into storage it already owns.
    /// </summary>
    internal static unsafe void* @new ( uint size, void* _Where ) {
        return _Where;
    }
    
    /// <summary>
    /// This is the matching placement release. It frees nothing, so the storage behind pointer
    /// stays with whoever allocated it.
    /// </summary>
    internal static unsafe void delete ( void* pointer, void* place ) {
    }
    
    /// <summary>
    /// Counts the bytes before the first zero byte. For "abc" the end pointer stops at offset 3,
    /// and 3 is returned.
    /// </summary>
    internal static unsafe uint StringLength ( sbyte* _First ) {       // strlen
        sbyte* end;
        uint length;
        // The empty case is handled first because the loop below advances before it tests. Without
        // this check, a string whose first byte is zero would step past its own terminator.
        if ( *_First == 0 ) {
            length = 0;
        } else {
            end = _First;
            do {
                end = ( ( sbyte* ) ( ( ( nint ) ( end ) ) + 1 ) );
            } while ( *end != 0 );
            // The pointer difference is narrowed to int and then to uint, so the result is a
            // 32-bit byte count.
            length = ( ( uint ) ( ( int ) ( ( ( nint ) ( end ) ) - ( ( nint ) ( _First ) ) ) ) );
        }
        return length;
    }
    
    /// <summary>
    /// Copies _Count bytes from _First2 to _First1 with memmove, which allows the two ranges to
    /// overlap, and returns the destination.
    /// </summary>
    internal static unsafe sbyte* MoveChars ( sbyte* _First1, sbyte* _First2, uint _Count ) {
        sbyte* result;
        // A zero count returns the destination without calling memmove at all.
        if ( _Count == 0 ) {
            result = _First1;
        } else {
            result = ( ( sbyte* ) ( memmove( ( void* ) ( _First1 ), ( void* ) ( _First2 ), _Count ) ) );
        }
        return result;
    }
    
    internal static unsafe void AssignChar ( sbyte* _Left, sbyte* _Right ) {
        *_Left = *_Right;
    }
    
    /// <summary>
    /// Zeroes both 4-byte words of self before CopyIteratorProxy runs. The proxy copy therefore
    /// starts from an empty state rather than from whatever bytes were already there.
    /// </summary>
    internal static unsafe std._Iterator_base12* ConstructIteratorBase ( std._Iterator_base12* self, std._Iterator_base12* _Right ) {
        *( ( int* ) ( self ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = 0;
        CopyIteratorProxy( self, _Right );
        return self;
    }
    
    internal static unsafe void DestroyIteratorBase ( std._Iterator_base12* self ) {
    }
    
    /// <summary>
    /// Returns self without reading other, so nothing is copied between the two.
    /// </summary>
    internal static unsafe std.bn* bfp ( std.bn* self, std.bn* other ) {
        return self;
    }
    
    /// <summary>
    /// The logic, out-of-range, runtime, system and ios failure destructors here each forward to
    /// DestroyException on the same address. The cast applies no offset, so the exception part
    /// starts at the object's first byte.
    /// </summary>
    internal static unsafe void DestroyLogicError ( std.logic_error* self ) {
        DestroyException( ( std.exception* ) ( self ) );
    }
    
    internal static unsafe void DestroyOutOfRange ( std.out_of_range* self ) {
        DestroyException( ( std.exception* ) ( self ) );
    }
    
    internal static unsafe void DestroyRuntimeError ( std.runtime_error* self ) {
        DestroyException( ( std.exception* ) ( self ) );
    }
    
    /// <summary>
    /// Categories compare by address only. Two distinct category objects with identical contents
    /// are therefore unequal.
    /// </summary>
    internal static unsafe bool ErrorCategoriesEqual ( std.error_category* self, std.error_category* _Right ) {
        return self == _Right;
    }
    
    /// <summary>
    /// An error code is two 4-byte words: the value at offset 0 and the category address at offset
    /// 4. ErrorCodeValue and ErrorCodeCategory each read one of them.
    /// </summary>
    internal static unsafe int ErrorCodeValue ( std.error_code* self ) {
        return *( ( int* ) ( self ) );
    }
    
    internal static unsafe std.error_category* ErrorCodeCategory ( std.error_code* self ) {
        return ( std.error_category* ) ( *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) );
    }
    
    /// <summary>
    /// Uses the same two-word layout as an error code: _Val at offset 0 and the category address at
    /// offset 4, so the readers below mirror the error-code readers.
    /// </summary>
    internal static unsafe std.error_condition* ConstructErrorCondition ( std.error_condition* self, int _Val, std.error_category* _Cat ) {
        *( ( int* ) ( self ) ) = _Val;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = ( ( int ) ( _Cat ) );
        return self;
    }
    
    internal static unsafe int ErrorConditionValue ( std.error_condition* self ) {
        return *( ( int* ) ( self ) );
    }
    
    internal static unsafe std.error_category* ErrorConditionCategory ( std.error_condition* self ) {
        return ( std.error_category* ) ( *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) );
    }
    
    /// <summary>
    /// True only when both the category word and the value match. The category word is compared
    /// first, and &amp;&amp; skips the value check when the categories differ.
    /// </summary>
    internal static unsafe bool ErrorConditionsEqual ( std.error_condition* self, std.error_condition* _Right ) {
        return *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) == *( ( int* ) ( ( ( nint ) ( _Right ) ) + 4 ) ) && *( ( int* ) ( self ) ) == *( ( int* ) ( _Right ) );
    }
    
    /// <summary>
    /// Builds a condition that pairs _Errval with this category itself. It writes into storage the
    /// caller provides and hands that same pointer back.
    /// </summary>
    internal static unsafe std.error_condition* DefaultErrorCondition ( std.error_category* self, std.error_condition* condition, int _Errval ) {
        *( ( int* ) ( condition ) ) = _Errval;
        *( ( int* ) ( ( ( nint ) ( condition ) ) + 4 ) ) = ( ( int ) ( self ) );
        return condition;
    }
    
    /// <summary>
    /// True only when the category word of _Code holds this category's address and its value equals
    /// _Errval. For example, a code of value 5 with this category matches _Errval 5 but not 6.
    /// </summary>
    internal static unsafe bool ErrorCategoryMatchesCode ( std.error_category* self, std.error_code* _Code, int _Errval ) {
        return ( nint ) ( self ) == *( ( int* ) ( ( ( nint ) ( _Code ) ) + 4 ) ) && *( ( int* ) ( _Code ) ) == _Errval;
    }
    
    internal static unsafe void DestroySystemError ( std.system_error* self ) {
        DestroyException( ( std.exception* ) ( self ) );
    }
    
    internal static unsafe void DestroyIosFailure ( std.ios_base.failure* self ) {
        DestroyException( ( std.exception* ) ( self ) );
    }
    
    /// <summary>
    /// Every string constructor first sets the length (offset 16) and the capacity (offset 20) to
    /// 0. It then calls TidyString to put the object into its empty inline state, and only after that
    /// assigns content. Assigning before that reset would run on uninitialized fields.
    /// </summary>
    internal static unsafe std.bo* ConstructString ( std.bo* self, std.bo* _Right ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = 0;
        TidyString( self, false, 0 );
        // Position 0 and a count of uint.MaxValue select all of _Right from its start, the widest
        // range the count parameter can express.
        AssignToString( self, _Right, 0, uint.MaxValue );
        return self;
    }
    
    internal static unsafe std.bo* ConstructString ( std.bo* self, sbyte* _Ptr ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = 0;
        TidyString( self, false, 0 );
        sbyte* end;
        uint length;
        // This is the same zero-terminated length count as StringLength, done inline. The empty
        // check again guards the loop, which advances before it tests.
        if ( *_Ptr == 0 ) {
            length = 0;
        } else {
            end = _Ptr;
            do {
                end = ( ( sbyte* ) ( ( ( nint ) ( end ) ) + 1 ) );
            } while ( *end != 0 );
            length = ( ( uint ) ( ( int ) ( ( ( nint ) ( end ) ) - ( ( nint ) ( _Ptr ) ) ) ) );
        }
        // Passes the exact length, so the terminating zero byte is not included; "hello" passes 5.
        AssignToString( self, _Ptr, length );
        return self;
    }
    
    internal static unsafe void DestroyString ( std.bo* self ) {
        // Tidies with true, while every constructor here passes false. That flag is the only
        // difference between teardown and the reset to the empty state.
        TidyString( self, true, 0 );
    }
    
    internal static unsafe bool bhr ( std.de* self ) {
        // Returns true exactly when the 4-byte word at offset 4 of self is zero.
        return *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) == 0;
    }
    
    /// <summary>
    /// Measures _Ptr the way StringLength does, then forwards to the overload that takes a pointer
    /// and a length.
    /// </summary>
    internal static unsafe std.bo* AssignToString ( std.bo* self, sbyte* _Ptr ) {
        sbyte* end;
        uint length;
        if ( *_Ptr == 0 ) {
            length = 0;
        } else {
            end = _Ptr;
            do {
                end = ( ( sbyte* ) ( ( ( nint ) ( end ) ) + 1 ) );
            } while ( *end != 0 );
            length = ( ( uint ) ( ( int ) ( ( ( nint ) ( end ) ) - ( ( nint ) ( _Ptr ) ) ) ) );
        }
        return AssignToString( self, _Ptr, length );
    }
    
    internal static unsafe uint StringSize ( std.bo* self ) {
        // The length lives at offset 16 and the capacity at offset 20; this reads the length.
        return ( uint )( *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) );
    }
    
    internal static unsafe std.df* ConstructCharBaseAllocator ( std.df* self ) {
        return self;
    }
    
    /// <summary>
    /// Zeroes the same two words at offsets 16 and 20 that the string constructors clear. The
    /// allocator argument is not read.
    /// </summary>
    internal static unsafe std.dg* ConstructCharStorage ( std.dg* self, std.df* allocator ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = 0;
        return self;
    }
    
    internal static unsafe std.dh* CharStorageAllocator ( std.dg* self, std.dh* data ) {
        return data;
    }
    
    internal static unsafe std.dh* CopyCharAllocator ( std.dh* self, std.dh* data ) {
        return data;
    }
    
    internal static unsafe std.dh* ConstructCharAllocator ( std.dh* self ) {
        return self;
    }
    
    internal static unsafe std.dh* ConstructCharAllocator ( std.dh* self, std.df* _Right ) {
        return self;
    }
    
    internal static unsafe void DeallocateChars ( std.dh* self, sbyte* _Ptr, uint _Count ) {
        delete( ( void* ) ( _Ptr ) );
    }
    
    internal static unsafe std.df* RebindCharAllocator ( std.df* self, std.df* _Al ) {
        return self;
    }
    
    internal static unsafe std.dk* ConstructCharVal ( std.dk* self ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = 0;
        return self;
    }
    
    internal static unsafe uint StringMaxLength ( std.bo* self ) {
        return 4294967294;
    }
    
    /// <summary>
    /// Reports whether _Ptr points into the current characters of self. That is the range from the
    /// data start up to, but not including, the data start plus the length.
    /// </summary>
    internal static unsafe bool StringInside ( std.bo* self, sbyte* _Ptr ) {
        if ( _Ptr != null ) {
            sbyte* data;
            sbyte* start;
            // A capacity of 16 or more means the characters are in a separate block whose address
            // is the word at offset 0. Below 16 they sit inline, starting at self itself.
            uint capacity = ( uint )( *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) );
            if ( 16 <= capacity ) {
                start = ( sbyte* ) ( *( ( int* ) ( self ) ) );
            } else {
                start = ( ( sbyte* ) ( self ) );
            }
            // Both addresses are cast to nuint, so the comparison is unsigned.
            if ( ( ( nuint ) ( ( nint ) ( _Ptr ) ) ) >= ( ( nuint ) ( ( nint ) ( start ) ) ) ) {
                if ( 16 <= capacity ) {
                    data = ( sbyte* ) ( *( ( int* ) ( self ) ) );
                } else {
                    data = ( ( sbyte* ) ( self ) );
                }
                // The end bound is the data start plus the length at offset 16. With inline data
                // and a length of 5, self through self+4 give true, and self+5 gives false.
                if ( ( nuint ) ( *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) + ( ( nint ) ( data ) ) ) > ( ( nuint ) ( ( nint ) ( _Ptr ) ) ) ) {
                    return true;
                }
            }
        }
        // A null _Ptr, or one outside the range, falls through to false.
        return false;
    }
    
    internal static unsafe std.df* SelectCharAllocator ( std.df* self, std.df* allocator ) {
        return allocator;
    }
    
    internal static unsafe std.df* ConstructCharBaseAllocator ( std.df* self, std.df* other ) {
        return self;
    }
    
    internal static unsafe void ReleaseChars ( std.df* self, sbyte* _Ptr, uint count ) {
        delete( ( void* ) ( _Ptr ) );
    }
    
    internal static unsafe std.dn* bio ( std.dn* self, std.dn* other ) {
        return self;
    }
    
    /// <summary>
    /// Allocates _Count bytes. A zero count returns null without allocating. If the allocation
    /// fails, ThrowOutOfMemory is called and null is returned.
    /// </summary>
    internal static unsafe sbyte* AllocateChars ( std.dh* self, uint _Count ) {
        void* block = null;
        if ( _Count != 0 ) {
            if ( uint.MaxValue >= _Count ) {
                block = ( ( void* ) ( @new( _Count ) ) );
            }
            if ( block == null ) {
                ThrowOutOfMemory();
                return null;
            }
        }
        return ( ( sbyte* ) ( block ) );
    }
    
    internal static unsafe uint CharAllocatorMaxSize ( std.dh* self ) {
        return uint.MaxValue;
    }
    
    /// <summary>
    /// Follows the same zero-count and failure steps as AllocateChars, reached through the other
    /// allocator type.
    /// </summary>
    internal static unsafe sbyte* AllocateCharsBase ( std.df* self, uint _Count ) {
        void* block = null;
        if ( _Count != 0 ) {
            if ( uint.MaxValue >= _Count ) {
                block = ( ( void* ) ( @new( _Count ) ) );
            }
            if ( block == null ) {
                ThrowOutOfMemory();
                return null;
            }
        }
        return ( ( sbyte* ) ( block ) );
    }
    
    internal static unsafe uint CharMaxCount ( std.df* _Al ) {
        return uint.MaxValue;
    }
    
    internal static unsafe uint bit ( std.df* self ) {
        return uint.MaxValue;
    }
    
    /// <summary>
    /// When _Ptr is non-null, stores the 4-byte value found at _V0 into *_Ptr. A null _Ptr means
    /// nothing is written.
    /// </summary>
    internal static unsafe void ConstructCharPointer ( std.dh* self, sbyte** _Ptr, sbyte** _V0 ) {
        sbyte** place = _Ptr;
        bool done = false;
        try {
            if ( _Ptr != null ) {
                *( ( int* ) ( _Ptr ) ) = *( ( int* ) ( _V0 ) );
            }
            done = true;
        } finally {
            // done is set right after the store, so the finally calls the placement delete only if
            // the store throws, and that delete frees nothing.
            if ( !done ) {
                delete( ( void* ) ( place ), ( void* ) ( _Ptr ) );
            }
        }
    }
    
    internal static unsafe void DestroyCharPointer ( std.dh* self, sbyte** _Ptr ) {
    }
    
    internal static unsafe sbyte* ForwardChar ( sbyte* _Val ) {
        return _Val;
    }
    
    /// <summary>
    /// Follows the same allocation rule as AllocateChars: a zero count gives null without
    /// allocating, and a failed allocation calls ThrowOutOfMemory.
    /// </summary>
    internal static unsafe sbyte* AllocateCharBuffer ( uint _Count, sbyte* hint ) {
        void* block = null;
        if ( _Count != 0 ) {
            if ( uint.MaxValue >= _Count ) {
                block = ( ( void* ) ( @new( _Count ) ) );
            }
            if ( block == null ) {
                ThrowOutOfMemory();
                return null;
            }
        }
        return ( ( sbyte* ) ( block ) );
    }
    
    internal static unsafe sbyte** CharPointerAddress ( sbyte** _Arg ) {
        return _Arg;
    }
    
    /// <summary>
    /// Follows the same guarded store as ConstructCharPointer, reached with the allocator passed as
    /// a plain argument.
    /// </summary>
    internal static unsafe void AllocatorConstructCharPointer ( std.df* _Al, sbyte** _Ptr, sbyte** _V0 ) {
        sbyte** place = _Ptr;
        bool done = false;
        try {
            if ( _Ptr != null ) {
                *( ( int* ) ( _Ptr ) ) = *( ( int* ) ( _V0 ) );
            }
            done = true;
        } finally {
            if ( !done ) {
                delete( ( void* ) ( place ), ( void* ) ( _Ptr ) );
            }
        }
    }
    
    internal static unsafe void AllocatorDestroyCharPointer ( std.df* _Al, sbyte** _Ptr ) {
    }
    
    /// <summary>
    /// A third copy of the guarded store in ConstructCharPointer, on the other allocator type.
    /// </summary>
    internal static unsafe void ConstructCharPointerBase ( std.df* self, sbyte** _Ptr, sbyte** _V0 ) {
        sbyte** place = _Ptr;
        bool done = false;
        try {
            if ( _Ptr != null ) {
                *( ( int* ) ( _Ptr ) ) = *( ( int* ) ( _V0 ) );
            }
            done = true;
        } finally {
            if ( !done ) {
                delete( ( void* ) ( place ), ( void* ) ( _Ptr ) );
            }
        }
    }
    
    internal static unsafe void DestroyCharPointerBase ( std.df* self, sbyte** _Ptr ) {
    }
    
    /// <summary>
    /// _N counts 2-byte characters, so it is shifted left once to get bytes; 5 characters move 10
    /// bytes. Unlike MoveWideChars, a zero count still calls memmove, with 0 bytes.
    /// </summary>
    internal static unsafe char* wmemmove ( char* _S1, char* _S2, uint _N ) {
        return ( ( char* ) ( memmove( ( void* ) ( _S1 ), ( void* ) ( _S2 ), _N << 1 ) ) );
    }
    
    /// <summary>
    /// This is the wide form of MoveChars. A zero count returns _First1 without touching memory,
    /// and otherwise the count is doubled into bytes.
    /// </summary>
    internal static unsafe char* MoveWideChars ( char* _First1, char* _First2, uint _Count ) {
        char* result;
        if ( _Count == 0 ) {
            result = _First1;
        } else {
            result = ( ( char* ) ( memmove( ( void* ) ( _First1 ), ( void* ) ( _First2 ), _Count << 1 ) ) );
        }
        return result;
    }
    
    internal static unsafe void AssignWideChar ( char* _Left, char* _Right ) {
        *( ( ushort* ) ( _Left ) ) = *( ( ushort* ) ( _Right ) );
    }
    
    internal static unsafe bool CharsEqual ( sbyte* _Left, sbyte* _Right ) {
        return *_Left == *_Right;
    }
    
    /// <summary>
    /// Keeps only the low 8 bits of the int, so 300 becomes 44.
    /// </summary>
    internal static unsafe sbyte ToCharType ( int* _Meta ) {
        return ( ( sbyte ) ( *_Meta ) );
    }
    
    /// <summary>
    /// Widens through byte, so a stored -1 comes back as 255. A real character therefore never
    /// equals the end-of-file value -1 from EndOfFileValue.
    /// </summary>
    internal static unsafe int ToIntType ( sbyte* _Ch ) {
        return ( ( byte ) ( *_Ch ) );
    }
    
    internal static unsafe bool IntTypesEqual ( int* _Left, int* _Right ) {
        return *_Left == *_Right;
    }
    
    /// <summary>
    /// Turns the end-of-file marker -1 into 0 and passes every other value through unchanged. It
    /// has the same shape as the success result of PutBackStringBufChar.
    /// </summary>
    internal static unsafe int NotEndOfFile ( int* _Meta ) {
        int meta = *_Meta;
        int result;
        if ( meta == -1 ) {
            result = 0;
        } else {
            result = meta;
        }
        return result;
    }
    
    internal static int EndOfFileValue () {
        return -1;
    }
    
    internal static unsafe void AdoptContainer ( std._Iterator_base0* self, void* container ) {
    }
    
    internal static unsafe std._Container_base0* IteratorContainer ( std._Iterator_base0* self ) {
        // Returns null whatever self holds, and AdoptContainer above stores nothing.
        return null;
    }
    
    /// <summary>
    /// The partnership is the player value mod 2. Players 0 and 2 give 0, and 1 and 3 give 1, which
    /// is the same parity NorthSouthScore tests.
    /// </summary>
    internal static unsafe ePartnership PARTNERSHIP ( ePlayer* p ) {
        return ( ( ePartnership ) ( *( ( int* ) ( p ) ) % 2 ) );
    }
    
    internal static unsafe sLeadConvention* ConstructLeadConvention ( sLeadConvention* self ) {
        return self;
    }
    
    /// <summary>
    /// Writes the six arguments as consecutive 4-byte fields at offsets 0 through 20, in parameter
    /// order.
    /// </summary>
    internal static unsafe sLeadConvention* ConstructLeadConvention ( sLeadConvention* self, eLeadConventionType in_type, int in_ranksHeld, int in_rankMask, int in_exactNumHonors, int in_minimumLength, int in_maximumLength ) {
        *( ( int* ) ( self ) ) = ( ( int ) ( in_type ) );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = in_ranksHeld;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) ) = in_rankMask;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 12 ) ) = in_exactNumHonors;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = in_minimumLength;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = in_maximumLength;
        return self;
    }
    
    internal static unsafe void DestroyStreamBase ( std.hu* self ) {
        // The part at offset 80 is torn down in two steps on the same address: DestroyStream
        // first, then DestroyIos through a cast of that address.
        std.hu* inner = ( ( std.hu* ) ( ( ( nint ) ( self ) ) + 80 ) );
        DestroyStream( inner );
        DestroyIos( ( std.cr* ) ( inner ) );
    }
    
    internal static unsafe void DestroyPlayingLevel ( sPlayingLevel* self ) {
        // Frees the block whose address is stored at offset 8. CopyPlayingLevel assigns that same
        // field through AssignBlockAddress.
        FreeMemory( *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) ) );
    }
    
    /// <summary>
    /// Writes 0 at offset 0 and 99 at offset 4 as the defaults. The copying overload below takes
    /// both words from operand instead.
    /// </summary>
    internal static unsafe sRange* ConstructRange ( sRange* self ) {
        *( ( int* ) ( self ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = 99;
        return self;
    }
    
    internal static unsafe sRange* ConstructRange ( sRange* self, sRange* operand ) {
        *( ( int* ) ( self ) ) = *( ( int* ) ( operand ) );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = *( ( int* ) ( ( ( nint ) ( operand ) ) + 4 ) );
        return self;
    }
    
    /// <summary>
    /// Uses the same two-word layout as the range above, with default words 0 and 3.
    /// </summary>
    internal static unsafe sStopperRange* ConstructStopperRange ( sStopperRange* self ) {
        *( ( int* ) ( self ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = 3;
        return self;
    }
    
    internal static unsafe sStopperRange* ConstructStopperRange ( sStopperRange* self, sStopperRange* operand ) {
        *( ( int* ) ( self ) ) = *( ( int* ) ( operand ) );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = *( ( int* ) ( ( ( nint ) ( operand ) ) + 4 ) );
        return self;
    }
    
    /// <summary>
    /// Stamps self with the current value of agx and then increments it, so each constructed node
    /// gets the next number. With agx at 5, this node gets 5 and the next one gets 6.
    /// </summary>
    internal static unsafe sCriteriaListNode* ConstructCriteriaListNode ( sCriteriaListNode* self ) {
        *( ( int* ) ( self ) ) = agx;
        agx = agx + 1;
        return self;
    }
    
    /// <summary>
    /// Only the word at offset 8 is set here; the other fields keep whatever bytes they held.
    /// </summary>
    internal static unsafe sKeyAndCriteriaListPtr* ConstructKeyAndCriteriaListPtr ( sKeyAndCriteriaListPtr* self ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) ) = 0;
        return self;
    }
    
    /// <summary>
    /// Sets only the first word to zero.
    /// </summary>
    internal static unsafe sBelowLineEntry* ConstructBelowLineEntry ( sBelowLineEntry* self ) {
        *( ( int* ) ( self ) ) = 0;
        return self;
    }
    
    /// <summary>
    /// Returns the score of a played hand from the North-South point of view. Players with an even
    /// value count as the North-South side, so their result from DeclarerScore is returned as it stands. The
    /// result is negated for the other side. For example, if DeclarerScore yields 420 for a declarer with
    /// value 1, this returns -420. A contract level of zero returns 0 before DeclarerScore is ever called.
    /// </summary>
    internal static unsafe int NorthSouthScore ( ePlayer* declarer, int* contractLevel, eSuit* trumpSuit, int* tricksTaken, eContractDoubling* contractDoubling, bool* NSVul, bool* EWVul ) {
        if ( *contractLevel == 0 ) {
            return 0;
        }
        if ( *( ( int* ) ( declarer ) ) % 2 == 0 ) {
            return DeclarerScore( declarer, contractLevel, trumpSuit, tricksTaken, contractDoubling, NSVul, EWVul );
        }
        return -DeclarerScore( declarer, contractLevel, trumpSuit, tricksTaken, contractDoubling, NSVul, EWVul );
    }
    
    internal static unsafe void DestroyVectorOfDigits ( CVectorOfDigits* self ) {
        TidyIntVector( ( std.jd* ) ( self ) );
    }
    
    /// <summary>
    /// The hands array is released through DeleteHandArray with flag 3, and only if it was ever allocated. A
    /// deal that was never filled in is skipped.
    /// </summary>
    internal static unsafe void DestroyDeal ( CDeal* self ) {
        tHand* hands = ( tHand* ) ( *( ( int* ) ( self ) ) );
        if ( hands != null ) {
            DeleteHandArray( hands, 3 );
        }
    }
    
    /// <summary>
    /// Both vector copies here go through CopyConstructIntVector, with self and other reinterpreted
    /// as the int vector type.
    /// </summary>
    internal static unsafe CVectorOfDigits* CopyVectorOfDigits ( CVectorOfDigits* self, CVectorOfDigits* other ) {
        CopyConstructIntVector( ( std.jd* ) ( self ), ( std.jd* ) ( other ) );
        return self;
    }
    
    internal static unsafe CTestMarks* CopyTestMarks ( CTestMarks* self, CTestMarks* other ) {
        CopyConstructIntVector( ( std.jd* ) ( self ), ( std.jd* ) ( other ) );
        return self;
    }
    
    /// <summary>
    /// The first two fields are copied directly. The field at offset 8 is assigned through AssignBlockAddress so
    /// that its own copy rules apply.
    /// </summary>
    internal static unsafe sPlayingLevel* CopyPlayingLevel ( sPlayingLevel* self, sPlayingLevel* other ) {
        *( ( int* ) ( self ) ) = *( ( int* ) ( other ) );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = *( ( int* ) ( ( ( nint ) ( other ) ) + 4 ) );
        AssignBlockAddress( ( jg* ) ( ( ( nint ) ( self ) ) + 8 ), ( jg* ) ( ( ( nint ) ( other ) ) + 8 ) );
        return self;
    }
    
    /// <summary>
    /// The board count is the 4-byte word at offset 0, and SetMatchNumberOfBoards writes the same
    /// word.
    /// </summary>
    internal static unsafe int GetMatchNumberOfBoards ( CBridgeMatch* self ) {
        return *( ( int* ) ( self ) );
    }
    
    internal static unsafe void SetMatchNumberOfBoards ( CBridgeMatch* self, int value ) {
        *( ( int* ) ( self ) ) = value;
    }
    
    internal static unsafe eMatchScoringType GetMatchScoringType ( CBridgeMatch* self ) {
        // The scoring type is stored as an int at offset 28.
        return ( ( eMatchScoringType ) ( *( ( int* ) ( ( ( nint ) ( self ) ) + 28 ) ) ) );
    }
    
    internal static unsafe void SetMatchScoringType ( CBridgeMatch* self, eMatchScoringType value ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 28 ) ) = ( ( int ) ( value ) );
    }
    
    internal static unsafe bool GetMatchBatchReplay ( CBridgeMatch* self ) {
        // Reads a single byte at offset 24. Any nonzero byte counts as true, while the setter
        // writes a bool.
        return *( ( byte* ) ( ( ( nint ) ( self ) ) + 24 ) ) != 0;
    }
    
    internal static unsafe void SetMatchBatchReplay ( CBridgeMatch* self, bool value ) {
        *( ( bool* ) ( ( ( nint ) ( self ) ) + 24 ) ) = value;
    }
    
    internal static unsafe int GetMatchNumberOfPlayers ( CBridgeMatch* self ) {
        // Derives the count from the player vector's begin and end words at offsets 56 and 60,
        // divided by the 52-byte record size. A span of 208 bytes gives 4 players.
        int count = ( *( ( int* ) ( ( ( nint ) ( self ) ) + 56 + 4 ) ) - *( ( int* ) ( ( ( nint ) ( self ) ) + 56 ) ) ) / 52;
        uint stored = ( ( uint ) ( *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) ) );
        uint result;
        // The stored word at offset 4 is returned only when it equals the derived count, so either
        // branch yields the derived count.
        if ( count == ( int ) ( stored ) ) {
            result = stored;
        } else {
            result = ( uint ) ( count );
        }
        return ( ( int ) ( result ) );
    }
    
    internal static unsafe int GetMatchShortDealNumber ( CBridgeMatch* self ) {
        // Reads the word at offset 8 as the short deal number.
        return *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) );
    }
    
    /// <summary>
    /// Destroys the match through DestroyMatch. The memory is freed only when bit 1 of flags is set, so
    /// objects that were not allocated on the heap can be destroyed in place.
    /// </summary>
    internal static unsafe void* DeleteBridgeMatch ( CBridgeMatch* self, uint flags ) {
        // DestroyMatch always runs, whatever flags holds. Only the delete depends on bit 1.
        DestroyMatch( self );
        if ( ( flags & 1 ) != 0 ) {
            delete( ( void* ) ( self ) );
        }
        // The same address is returned whether or not it was freed.
        return ( ( void* ) ( self ) );
    }
    
    internal static unsafe std.bo* ConstructString ( std.bo* self ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = 0;
        // The default constructor runs the reset steps without an assign, which leaves self as an
        // empty string.
        TidyString( self, false, 0 );
        return self;
    }
    
    internal static unsafe std.bo* MoveConstructString ( std.bo* self, std.bo* _Right ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = 0;
        TidyString( self, false, 0 );
        // After the same reset, hands the characters of _Right over through TakeStringContents,
        // which ends by tidying _Right.
        TakeStringContents( self, _Right );
        return self;
    }
    
    internal static unsafe std.bo* CopyAssignString ( std.bo* self, std.bo* _Right ) {
        // Self-assignment is skipped, so AssignToString never reads from the string it is
        // rewriting.
        if ( self != _Right ) {
            AssignToString( self, _Right, 0, uint.MaxValue );
        }
        return self;
    }
    
    internal static unsafe void DestroyWideString ( std.ca* self ) {
        // This is the wide-string counterpart of DestroyString, passing true to the tidy step.
        TidyWideString( self, true, 0 );
    }
    
    internal static unsafe io* bmn ( io* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 13 );
        return self;
    }
    
    internal static unsafe void bmo ( io* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bmr ( ip* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bmt ( iq* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bmv ( ir* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bmy ( it* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bna ( iu* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bnc ( iv* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bne ( iw* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bng ( ix* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bni ( dc* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bnk ( iy* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bnm ( dd* self ) {
        // The word at offset 0 is passed to brz with 3 only when it is non-null, so a zeroed word
        // is skipped.
        std.de* points = ( std.de* ) ( *( ( int* ) ( self ) ) );
        if ( points != null ) {
            brz( points, 3 );
        }
    }
    
    internal static unsafe void bno ( iz* self ) {
        std.de* points = ( std.de* ) ( *( ( int* ) ( self ) ) );
        if ( points != null ) {
            brz( points, 3 );
        }
    }
    
    internal static unsafe jc* bnp ( jc* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 16 );
        return self;
    }
    
    internal static unsafe void bnq ( jc* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void DestroyIntVector ( std.jd* self ) {
        TidyIntVector( self );
    }
    
    internal static unsafe uint IntVectorSize ( std.jd* self ) {
        // The begin pointer is at offset 0 and the end pointer at offset 4. The byte difference is
        // shifted right by 2 to count 4-byte ints, so 1000 to 1016 gives 4.
        return ( ( uint ) ( ( *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) - *( ( int* ) ( self ) ) ) >> 2 ) );
    }
    
    /// <summary>
    /// There is no bounds check. _Pos must be below the count returned by IntVectorSize.
    /// </summary>
    internal static unsafe int* IntVectorAt ( std.jd* self, uint _Pos ) {
        // The element address is the begin word plus _Pos times 4; for example, _Pos 3 adds 12
        // bytes.
        return ( ( int* ) ( ( int ) ( _Pos * 4 ) + *( ( int* ) ( self ) ) ) );
    }
    
    /// <summary>
    /// Puts a character back into the read buffer. This only works when the current position (StreamBufferReadPosition)
    /// is past the buffer start (StreamBufferReadStart). If it is not, or if there is no buffer, the method returns
    /// -1 and nothing changes.
    /// </summary>
    internal static unsafe int PutBackStringBufChar ( std.je* self, int _Meta ) {
        if ( StreamBufferReadPosition( ( std.ci* ) ( self ) ) != null && ( ( nuint ) ( ( nint ) ( StreamBufferReadPosition( ( std.ci* ) ( self ) ) ) ) ) > ( ( nuint ) ( ( nint ) ( StreamBufferReadStart( ( std.ci* ) ( self ) ) ) ) ) ) {
            // A real character is checked against the byte just before the read position. If they
            // differ and mask 2 of the mode word at offset 60 is set, the put-back is refused with
            // -1 before anything moves.
            if ( _Meta != -1 ) {
                sbyte* previous = ( ( sbyte* ) ( ( ( nint ) ( StreamBufferReadPosition( ( std.ci* ) ( self ) ) ) ) - 1 ) );
                if ( ( sbyte ) ( _Meta ) != *previous && ( *( ( int* ) ( ( ( nint ) ( self ) ) + 60 ) ) & 2 ) != 0 ) {
                    return -1;
                }
            }
            // The read position steps back one place before writing, so the character lands in the
            // slot just behind the old position.
            StreamBufferMoveReadPosition( ( std.ci* ) ( self ), -1 );
            if ( _Meta != -1 ) {
                *StreamBufferReadPosition( ( std.ci* ) ( self ) ) = ( ( sbyte ) ( _Meta ) );
            }
            int result;
            // Putting back -1 moves the position but writes nothing, and it reports 0, as
            // NotEndOfFile does.
            if ( _Meta == -1 ) {
                result = 0;
            } else {
                result = _Meta;
            }
            return result;
        }
        return -1;
    }
    
    /// <summary>
    /// Returns the byte at the read position without advancing it, or -1 when no byte can be
    /// produced.
    /// </summary>
    internal static unsafe int PeekStringBufChar ( std.je* self ) {
        if ( StreamBufferReadPosition( ( std.ci* ) ( self ) ) == null ) {
            return -1;
        }
        if ( ( nuint ) ( ( nint ) ( StreamBufferReadPosition( ( std.ci* ) ( self ) ) ) ) < ( nuint ) ( ( nint ) ( StreamBufferReadEnd( ( std.ci* ) ( self ) ) ) ) ) {
            // Widened through byte, so a byte with all bits set gives 255 and never -1.
            return ( ( byte ) ( *StreamBufferReadPosition( ( std.ci* ) ( self ) ) ) );
        }
        // Refills are tried only when bit 4 of the mode word is clear and an extended end pointer
        // (StreamBufferWritePosition) exists.
        if ( ( *( ( int* ) ( ( ( nint ) ( self ) ) + 60 ) ) & 4 ) == 0 && StreamBufferWritePosition( ( std.ci* ) ( self ) ) != null ) {
            // A refill happens when either the write position or the mark at offset 56 lies past
            // the read position; otherwise -1 is returned.
            if ( ( nuint ) ( ( nint ) ( StreamBufferWritePosition( ( std.ci* ) ( self ) ) ) ) > ( nuint ) ( ( nint ) ( StreamBufferReadPosition( ( std.ci* ) ( self ) ) ) ) || ( uint ) ( *( ( int* ) ( ( ( nint ) ( self ) ) + 56 ) ) ) > ( nuint ) ( ( nint ) ( StreamBufferReadPosition( ( std.ci* ) ( self ) ) ) ) ) {
                // The high-water mark at offset 56 only ever grows. It is raised to StreamBufferWritePosition whenever
                // StreamBufferWritePosition lies beyond it, and this marks how far valid data reaches.
                if ( ( uint ) ( *( ( int* ) ( ( ( nint ) ( self ) ) + 56 ) ) ) < ( nuint ) ( ( nint ) ( StreamBufferWritePosition( ( std.ci* ) ( self ) ) ) ) ) {
                    *( ( int* ) ( ( ( nint ) ( self ) ) + 56 ) ) = ( int ) ( StreamBufferWritePosition( ( std.ci* ) ( self ) ) );
                }
                // Keeps the read start and position but moves the read end up to the mark at
                // offset 56. The bytes written since then become readable, and the byte at the
                // position is returned.
                StreamBufferSetReadArea( ( std.ci* ) ( self ), StreamBufferReadStart( ( std.ci* ) ( self ) ), StreamBufferReadPosition( ( std.ci* ) ( self ) ), *( ( int* ) ( ( ( nint ) ( self ) ) + 56 ) ) );
                return ( ( byte ) ( *StreamBufferReadPosition( ( std.ci* ) ( self ) ) ) );
            }
        }
        return -1;
    }
    
    internal static unsafe void DestroyHandArray ( jf* self ) {
        // The hand array is released the same way DestroyDeal releases it. The address at offset 0
        // goes to DeleteHandArray with 3, but only when it is non-null.
        tHand* hands = ( tHand* ) ( *( ( int* ) ( self ) ) );
        if ( hands != null ) {
            DeleteHandArray( hands, 3 );
        }
    }
    
    internal static unsafe void boh ( jg* self ) {
        // This method and each release method down to bpp free the block whose address is the
        // first word of self, with no null check of their own.
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void boj ( jh* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bol ( ji* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bon ( jj* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bop ( jk* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bor ( jl* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bot ( jm* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bov ( jn* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void box ( jo* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void boz ( jp* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bpb ( jq* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bpd ( jr* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bpf ( js* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bph ( jt* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bpj ( ju* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bpl ( jv* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bpn ( jw* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bpp ( jx* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    /// <summary>
    /// The size given to AllocateMemory is the element count times the element size, and offset 4 keeps the
    /// count of 36. For example, 144 bytes gives 36 elements of 4 bytes each, and 288 bytes gives
    /// 36 elements of 8 bytes each.
    /// </summary>
    internal static unsafe jy* bpq ( jy* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 144 );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = 36;
        return self;
    }
    
    internal static unsafe void bpr ( jy* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    /// <summary>
    /// By the rule described above, 36 bytes with a count of 36 gives 36 one-byte elements.
    /// </summary>
    internal static unsafe jz* bpt ( jz* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 36 );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = 36;
        return self;
    }
    
    internal static unsafe void bpu ( jz* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe ka* bpw ( ka* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 288 );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = 36;
        return self;
    }
    
    internal static unsafe void bpx ( ka* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe kb* bpz ( kb* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 104 );
        return self;
    }
    
    internal static unsafe void bqa ( kb* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe kc* bqc ( kc* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 52 );
        return self;
    }
    
    internal static unsafe void bqd ( kc* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe kd* bqf ( kd* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 104 );
        return self;
    }
    
    internal static unsafe void bqg ( kd* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bqj ( kg* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bql ( kh* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bqn ( ki* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bqp ( kj* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bqr ( kk* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bqu ( kn* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bqx ( ko* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void bra ( ky* self ) {
        // Uses the same null-guarded release as bnm: the address at offset 0 goes to bsi with 3
        // only when it is non-null.
        kz* items = ( kz* ) ( *( ( int* ) ( self ) ) );
        if ( items != null ) {
            bsi( items, 3 );
        }
    }
    
    internal static unsafe void brc ( la* self ) {
        // Uses the same null-guarded release again, through bsj.
        lb* items = ( lb* ) ( *( ( int* ) ( self ) ) );
        if ( items != null ) {
            bsj( items, 3 );
        }
    }
    
    internal static unsafe void bre ( lc* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe le* brf ( le* self ) {
        *( ( int* ) ( self ) ) = AllocateMemory( 8 );
        return self;
    }
    
    internal static unsafe void brg ( le* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void brj ( lf* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    /// <summary>
    /// Builds a separate copy of the singly linked list in source. Each node is 8 bytes, with the
    /// value at 0 and the next address at 4. The list keeps the head at 0, the tail at 4 and the
    /// count at 8, and the count is copied as it stands.
    /// </summary>
    internal static unsafe li* CopyLinkedList ( li* self, li* source ) {
        mh* sourceNode, firstAllocated, first, last;
        int count = *( ( int* ) ( ( ( nint ) ( source ) ) + 8 ) );
        // An empty source zeroes the head, tail and count of self and allocates nothing.
        if ( count == 0 ) {
            *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = 0;
            *( ( int* ) ( self ) ) = 0;
            *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) ) = 0;
        } else {
            *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) ) = count;
            sourceNode = ( mh* ) ( *( ( int* ) ( source ) ) );
            // The head node is copied on its own because it sets both the head and the tail of
            // self. Its next word starts as zero until a later node is linked in.
            firstAllocated = ( ( mh* ) ( @new( 8 ) ) );
            bool firstDone = false;
            try {
                if ( firstAllocated != null ) {
                    int* headValue = ( int* ) ( *( ( int* ) ( source ) ) );
                    *( ( int* ) ( firstAllocated ) ) = *headValue;
                    *( ( int* ) ( ( ( nint ) ( firstAllocated ) ) + 4 ) ) = 0;
                    first = firstAllocated;
                } else {
                    first = null;
                }
                firstDone = true;
            } finally {
                // The finally deletes the new node only if filling it threw; on the normal path
                // done is already true.
                if ( !firstDone ) {
                    delete( ( void* ) ( firstAllocated ) );
                }
            }
            *( ( int* ) ( self ) ) = ( int ) ( first );
            last = first;
            *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = ( int ) ( first );
            // Moves to the second source node. A one-node source stops here, leaving the head and
            // tail of self equal.
            sourceNode = ( mh* ) ( *( ( int* ) ( ( ( nint ) ( sourceNode ) ) + 4 ) ) );
            if ( sourceNode != null ) {
                do {
                    // Each new node is linked after the current tail, and the tail then moves to
                    // it. A source of 5, 7, 9 yields copies 5, 7, 9 in the same order, with the
                    // tail on 9.
                    mh* allocated = ( ( mh* ) ( @new( 8 ) ) );
                    mh* copy;
                    bool copyDone = false;
                    try {
                        if ( allocated != null ) {
                            *( ( int* ) ( allocated ) ) = *( ( int* ) ( sourceNode ) );
                            *( ( int* ) ( ( ( nint ) ( allocated ) ) + 4 ) ) = 0;
                            copy = allocated;
                        } else {
                            copy = null;
                        }
                        copyDone = true;
                    } finally {
                        if ( !copyDone ) {
                            delete( ( void* ) ( allocated ) );
                        }
                    }
                    *( ( int* ) ( ( ( nint ) ( last ) ) + 4 ) ) = ( int ) ( copy );
                    sourceNode = ( mh* ) ( *( ( int* ) ( ( ( nint ) ( sourceNode ) ) + 4 ) ) );
                    last = copy;
                    *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) = ( int ) ( copy );
                } while ( sourceNode != null );
            }
        }
        return self;
    }
    
    /// <summary>
    /// Pops nodes through PopListFront until the count reaches zero. The count at offset 8 must therefore go
    /// down by one on each call, or this loop never ends.
    /// </summary>
    internal static unsafe void ClearLinkedList ( li* self ) {
        if ( *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) ) != 0 ) {
            do {
                PopListFront( self );
            } while ( *( ( int* ) ( ( ( nint ) ( self ) ) + 8 ) ) != 0 );
        }
    }
    
    internal static unsafe void brp ( lk* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void brr ( ll* self ) {
        FreeMemory( *( ( int* ) ( self ) ) );
    }
    
    internal static unsafe void brt ( std.lo* self ) {
        btt( self );
    }
    
    internal static unsafe uint bru ( std.lo* self ) {
        // The size uses 28-byte elements: a 56-byte span gives 2.
        return ( ( uint )( ( ( *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) - *( ( int* ) ( self ) ) ) / 28 ) ) );
    }
    
    internal static unsafe sDealRecord* DealRecordVectorAt ( std.lp* self, uint _Pos ) {
        // Records are 268 bytes each, so _Pos 2 starts 536 bytes past the begin word. The position
        // is not checked against the size.
        return ( ( sDealRecord* ) ( ( int ) ( _Pos * 268 ) + *( ( int* ) ( self ) ) ) );
    }
    
    internal static unsafe uint MatchPlayerInfoVectorSize ( std.lq* self ) {
        // The count of 52-byte player records, the same computation GetMatchNumberOfPlayers makes
        // on the match's own vector.
        return ( ( uint )( ( ( *( ( int* ) ( ( ( nint ) ( self ) ) + 4 ) ) - *( ( int* ) ( self ) ) ) / 52 ) ) );
    }
    
    /// <summary>
    /// Each player record is 52 bytes, the same size GetMatchNumberOfPlayers divides by.
    /// </summary>
    internal static unsafe sMatchPlayerInfo* MatchPlayerInfoVectorAt ( std.lq* self, uint _Pos ) {
        return ( ( sMatchPlayerInfo* ) ( ( int ) ( _Pos * 52 ) + *( ( int* ) ( self ) ) ) );
    }
    
    internal static unsafe std.bo* ConstructString ( std.bo* self, sbyte* _Ptr, uint _Count ) {
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = 0;
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = 0;
        TidyString( self, false, 0 );
        // The length comes from _Count rather than from a scan for a zero byte.
        AssignToString( self, _Ptr, _Count );
        return self;
    }
    
    internal static unsafe void TakeStringContents ( std.bo* self, std.bo* _Right ) {
        // Below capacity 16 the characters are inline, so the length plus 1 bytes are copied into
        // self. A length of 5 copies 6 bytes.
        if ( ( uint )( *( ( int* ) ( ( ( nint ) ( _Right ) ) + 20 ) ) ) < 16 ) {
            uint length = ( ( uint )( *( ( int* ) ( ( ( nint ) ( _Right ) ) + 16 ) ) + 1 ) );
            if ( length != 0 ) {
                memmove( ( void* ) ( self ), ( void* ) ( _Right ), length );
            }
        } else {
            // With a capacity of 16 or more, only the block address is carried over. The pointer
            // word of _Right is then zeroed, so one string holds the block.
            sbyte** place = ( ( sbyte** ) ( self ) );
            bool done = false;
            try {
                if ( self != null ) {
                    *( ( int* ) ( self ) ) = *( ( int* ) ( _Right ) );
                }
                done = true;
            } finally {
                if ( !done ) {
                    delete( ( void* ) ( place ), ( void* ) ( self ) );
                }
            }
            *( ( int* ) ( _Right ) ) = 0;
        }
        *( ( int* ) ( ( ( nint ) ( self ) ) + 16 ) ) = *( ( int* ) ( ( ( nint ) ( _Right ) ) + 16 ) );
        *( ( int* ) ( ( ( nint ) ( self ) ) + 20 ) ) = *( ( int* ) ( ( ( nint ) ( _Right ) ) + 20 ) );
        // The length and capacity are copied before _Right is tidied, so the values are read from
        // _Right as it was.
        TidyString( _Right, false, 0 );
    }
    
    internal static unsafe std.bo* AssignToString ( std.bo* self, std.bo* _Right ) {
        // Assigns all of _Right, using the same start 0 and count uint.MaxValue as the copying
        // constructor.
        return AssignToString( self, _Right, 0, uint.MaxValue );
    }
    
    internal static unsafe void bsl ( std.dg* self, std.dh* allocator ) {
    }
}
