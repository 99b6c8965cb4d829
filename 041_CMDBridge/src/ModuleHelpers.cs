using System;

internal partial class Module1
{
    /// <summary>
    /// Releases the string's heap block when self was built and owns one, keeping the first
    /// newSize characters in the inline buffer; the string is left with capacity 15 and size
    /// newSize.
    /// </summary>
    internal unsafe static void vt(std.dv* self, bool built, uint newSize)
    {
        uint capacity = *(uint*)((int)self + 20);
        if (built && 16u <= capacity)
        {
            sbyte* block = (sbyte*)(*(int*)self);
            if (newSize != 0u)
            {
                CharTraitsMove((sbyte*)self, block, newSize);
            }
            DeallocateBytes(block, capacity + 1u);
        }
        *(int*)((int)self + 20) = 15;
        *(int*)((int)self + 16) = (int)newSize;
        *(sbyte*)((int)self + (int)newSize) = 0;
    }

    /// <summary>
    /// Assigns at most count characters of right, starting at offset, to self; uint.MaxValue
    /// takes the rest of right. The heap block grows when the text does not fit.
    /// </summary>
    internal unsafe static void vv(std.dv* self, std.dv* right, uint offset, uint count)
    {
        uint size = StringSize(right);
        if (size < offset)
        {
            throw new ArgumentOutOfRangeException(nameof(offset));
        }
        uint length = size - offset;
        if (count < length)
        {
            length = count;
        }
        sbyte* source = StringChars(right) + offset;
        if (*(uint*)((int)self + 20) < length)
        {
            sbyte* block = AllocateBytes(length + 1u, null, true);
            CharTraitsMove(block, source, length);
            vt(self, true, 0u);
            *(int*)self = (int)block;
            *(int*)((int)self + 20) = (int)length;
            source = block;
        }
        sbyte* target = StringChars(self);
        CharTraitsMove(target, source, length);
        *(int*)((int)self + 16) = (int)length;
        target[length] = 0;
    }

    /// <summary>
    /// The characters live inline until the capacity reaches 16, then in the heap block whose
    /// pointer takes the first word.
    /// </summary>
    internal unsafe static sbyte* StringChars(std.dv* self)
    {
        return 16u <= *(uint*)((int)self + 20) ? (sbyte*)(*(int*)self) : (sbyte*)self;
    }

    /// <summary>
    /// Destructor of the trade adapter bridge: frees the handle of the managed adapter.
    /// </summary>
    internal unsafe static void zo(l.c9* self)
    {
        FreeTradeAdapterHandle((mx*)((int)self + 4));
    }

    /// <summary>
    /// Destructor of the market data adapter bridge: frees the handle of the managed adapter.
    /// </summary>
    internal unsafe static void zr(l.cV* self)
    {
        FreeMdAdapterHandle((mw*)((int)self + 4));
    }
}
