/*
 * Exposes native bitmap-kernel entry points as internal static methods, each a one-line forward to
 * the LtKrnExports method of the same name. Typed pointers for bitmap handles, bitmap lists,
 * palettes, rectangles and overlay attributes are cast to void* on the way in. The few typed
 * handles that come back, palettes and device contexts, are cast back from the untyped result.
 * Integers, flags and byte buffers pass through unchanged. No method checks arguments, handles
 * failures or keeps state, so every status code, null pointer and out-of-range index reaches the
 * caller or the native side exactly as given.
 */
using Leadtools.Internal;

internal partial class Module1
{
    /// <summary>
    /// Returns void, so the caller gets no status. pRow and uBytesPerLine are forwarded unchecked,
    /// and a row buffer in managed memory must stay pinned (fixed) for the whole call.
    /// </summary>
    internal static unsafe void L_SetRowAlphaValues(int nBitsPerPixel, byte* pRow, uint uBytesPerLine, ushort uAlpha)
    {
        LtKrnExports.L_SetRowAlphaValues(nBitsPerPixel, pRow, uBytesPerLine, uAlpha);
    }

    /// <summary>
    /// Returns void. Nothing here pairs this call with L_ReleaseBitmap; any such pairing is left to
    /// the caller.
    /// </summary>
    internal static unsafe void L_AccessBitmap(_BITMAPHANDLE* pBitmap)
    {
        LtKrnExports.L_AccessBitmap((void*)pBitmap);
    }

    /// <summary>
    /// The int status from the native call is returned untouched, and the uMemory flags are
    /// forwarded without any check.
    /// </summary>
    internal static unsafe int L_AllocateBitmap(_BITMAPHANDLE* pBitmap, uint uMemory)
    {
        return LtKrnExports.L_AllocateBitmap((void*)pBitmap, uMemory);
    }

    internal static unsafe int L_ChangeBitmapHeight(_BITMAPHANDLE* pBitmap, int nHeight)
    {
        return LtKrnExports.L_ChangeBitmapHeight((void*)pBitmap, nHeight);
    }

    /// <summary>
    /// Destination comes before source. Both have the same pointer type, so swapped arguments
    /// compile without error.
    /// </summary>
    internal static unsafe int L_ChangeBitmapViewPerspective(_BITMAPHANDLE* pDstBitmap, _BITMAPHANDLE* pSrcBitmap, uint uStructSize, int ViewPerspective)
    {
        return LtKrnExports.L_ChangeBitmapViewPerspective((void*)pDstBitmap, (void*)pSrcBitmap, uStructSize, ViewPerspective);
    }

    /// <summary>
    /// hDIB is already void* and is forwarded without a cast; only the bitmap pointer needs
    /// converting.
    /// </summary>
    internal static unsafe int L_ChangeFromDIB(_BITMAPHANDLE* pBitmap, uint uStructSize, void* hDIB)
    {
        return LtKrnExports.L_ChangeFromDIB((void*)pBitmap, uStructSize, hDIB);
    }

    /// <summary>
    /// The returned void* is handed back as is. Its meaning and lifetime depend on uType and on the
    /// native side.
    /// </summary>
    internal static unsafe void* L_ChangeToDIB(_BITMAPHANDLE* pBitmap, uint uType)
    {
        return LtKrnExports.L_ChangeToDIB((void*)pBitmap, uType);
    }

    internal static unsafe int L_ClearBitmap(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_ClearBitmap((void*)pBitmap);
    }

    internal static unsafe int L_ClearNegativePixels(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_ClearNegativePixels((void*)pBitmap);
    }

    /// <summary>
    /// The palette entry pointer and the HPALETTE__ handle are both cast to void*, so the export
    /// cannot tell them apart by type. Only argument order keeps them straight.
    /// </summary>
    internal static unsafe int L_ColorResBitmapList(HBITMAPLIST__* hList, int nBitsPerPixel, uint uFlags, tagRGBQUAD* pPalette, HPALETTE__* hPalette, uint uColors)
    {
        return LtKrnExports.L_ColorResBitmapList((void*)hList, nBitsPerPixel, uFlags, (void*)pPalette, (void*)hPalette, uColors);
    }

    /// <summary>
    /// nCol and nWidth are int here. The matching L_ExpandRow takes its column as uint, so a caller
    /// sharing one variable between the two needs a cast.
    /// </summary>
    internal static unsafe int L_CompressRow(ushort* pRunBuffer, byte* pBuffer, int nCol, int nWidth)
    {
        return LtKrnExports.L_CompressRow(pRunBuffer, pBuffer, nCol, nWidth);
    }

    /// <summary>
    /// Unlike the single-row form, the width and row count are uint, so negative values cannot
    /// reach the native side without an explicit cast.
    /// </summary>
    internal static unsafe int L_CompressRows(ushort* pRunBuffer, byte* pBuffer, uint nWidth, uint nRows)
    {
        return LtKrnExports.L_CompressRows(pRunBuffer, pBuffer, nWidth, nRows);
    }

    /// <summary>
    /// pBuffer is already byte* and passes straight through. Only the two palette pointers are cast
    /// to void*.
    /// </summary>
    internal static unsafe int L_ConvertBuffer(byte* pBuffer, int nWidth, int nBitsPerPixelSrc, int nBitsPerPixelDst, int nOrderSrc, int nOrderDst, tagRGBQUAD* pPaletteSrc, tagRGBQUAD* pPaletteDst)
    {
        return LtKrnExports.L_ConvertBuffer(pBuffer, nWidth, nBitsPerPixelSrc, nBitsPerPixelDst, nOrderSrc, nOrderDst, (void*)pPaletteSrc, (void*)pPaletteDst);
    }

    /// <summary>
    /// uLowBit and uHighBit are declared int despite their prefix, and they are forwarded as int
    /// alongside the uint uFlags.
    /// </summary>
    internal static unsafe int L_ConvertBufferExt(byte* pBuffer, int nWidth, int nBitsPerPixelSrc, int nBitsPerPixelDst, int nOrderSrc, int nOrderDst, tagRGBQUAD* pPaletteSrc, tagRGBQUAD* pPaletteDst, uint uFlags, int uLowBit, int uHighBit)
    {
        return LtKrnExports.L_ConvertBufferExt(pBuffer, nWidth, nBitsPerPixelSrc, nBitsPerPixelDst, nOrderSrc, nOrderDst, (void*)pPaletteSrc, (void*)pPaletteDst, uFlags, uLowBit, uHighBit);
    }

    internal static unsafe int L_ConvertFromDIB(_BITMAPHANDLE* pBitmap, uint uStructSize, tagBITMAPINFO* pInfo, byte* pBits)
    {
        return LtKrnExports.L_ConvertFromDIB((void*)pBitmap, uStructSize, (void*)pInfo, pBits);
    }

    /// <summary>
    /// Same shape as L_ChangeToDIB: an untyped pointer comes back, and the caller interprets it
    /// according to uType.
    /// </summary>
    internal static unsafe void* L_ConvertToDIB(_BITMAPHANDLE* pBitmap, uint uType)
    {
        return LtKrnExports.L_ConvertToDIB((void*)pBitmap, uType);
    }

    internal static unsafe int L_CopyBitmap(_BITMAPHANDLE* pBitmapDst, _BITMAPHANDLE* pBitmapSrc, uint uStructSize)
    {
        return LtKrnExports.L_CopyBitmap((void*)pBitmapDst, (void*)pBitmapSrc, uStructSize);
    }

    /// <summary>
    /// Same as L_CopyBitmap plus uMemory, which is forwarded unvalidated as the last argument.
    /// </summary>
    internal static unsafe int L_CopyBitmap2(_BITMAPHANDLE* pBitmapDst, _BITMAPHANDLE* pBitmapSrc, uint uStructSize, uint uMemory)
    {
        return LtKrnExports.L_CopyBitmap2((void*)pBitmapDst, (void*)pBitmapSrc, uStructSize, uMemory);
    }

    internal static unsafe int L_CopyBitmapData(_BITMAPHANDLE* pBitmapDst, _BITMAPHANDLE* pBitmapSrc)
    {
        return LtKrnExports.L_CopyBitmapData((void*)pBitmapDst, (void*)pBitmapSrc);
    }

    internal static unsafe int L_CopyBitmapHandle(_BITMAPHANDLE* pBitmapDst, _BITMAPHANDLE* pBitmapSrc, uint uStructSize)
    {
        return LtKrnExports.L_CopyBitmapHandle((void*)pBitmapDst, (void*)pBitmapSrc, uStructSize);
    }

    /// <summary>
    /// phList is HBITMAPLIST__** cast to void**, so the native call can write a list handle into
    /// the caller's variable. It must point at writable storage, not at the handle value.
    /// </summary>
    internal static unsafe int L_CopyBitmapListItems(HBITMAPLIST__** phList, HBITMAPLIST__* hList, uint uIndex, uint uCount)
    {
        return LtKrnExports.L_CopyBitmapListItems((void**)phList, (void*)hList, uIndex, uCount);
    }

    internal static unsafe int L_CopyBitmapRect(_BITMAPHANDLE* pBitmapDst, _BITMAPHANDLE* pBitmapSrc, uint uStructSize, int nCol, int nRow, uint uWidth, uint uHeight)
    {
        return LtKrnExports.L_CopyBitmapRect((void*)pBitmapDst, (void*)pBitmapSrc, uStructSize, nCol, nRow, uWidth, uHeight);
    }

    internal static unsafe int L_CopyBitmapRect2(_BITMAPHANDLE* pBitmapDst, _BITMAPHANDLE* pBitmapSrc, uint uStructSize, int nCol, int nRow, uint uWidth, uint uHeight, uint uMemory)
    {
        return LtKrnExports.L_CopyBitmapRect2((void*)pBitmapDst, (void*)pBitmapSrc, uStructSize, nCol, nRow, uWidth, uHeight, uMemory);
    }

    /// <summary>
    /// The eleven arguments are forwarded in fixed order. Sizes, bit depth, order and view
    /// perspective are uint here, while L_InitBitmap takes its sizes as int. dwSize is ulong and
    /// goes with pData.
    /// </summary>
    internal static unsafe int L_CreateBitmap(_BITMAPHANDLE* pBitmap, uint uStructSize, uint uMemory, uint uWidth, uint uHeight, uint uBitsPerPixel, uint uOrder, tagRGBQUAD* pPalette, uint uViewPerspective, byte* pData, ulong dwSize)
    {
        return LtKrnExports.L_CreateBitmap((void*)pBitmap, uStructSize, uMemory, uWidth, uHeight, uBitsPerPixel, uOrder, (void*)pPalette, uViewPerspective, pData, dwSize);
    }

    /// <summary>
    /// The new list handle arrives only through phList; the int return is a status code, not the
    /// handle.
    /// </summary>
    internal static unsafe int L_CreateBitmapList(HBITMAPLIST__** phList)
    {
        return LtKrnExports.L_CreateBitmapList((void**)phList);
    }

    /// <summary>
    /// Returns uint* directly. L_SetUserMatchTable and L_FreeUserMatchTable take this same pointer
    /// type, and nothing here tracks which table is current.
    /// </summary>
    internal static unsafe uint* L_CreateUserMatchTable(tagRGBQUAD* pPalette, uint uColors)
    {
        return LtKrnExports.L_CreateUserMatchTable((void*)pPalette, uColors);
    }

    /// <summary>
    /// Has no pointer parameters, so unlike most wrappers it is not marked unsafe.
    /// </summary>
    internal static int L_DefaultDithering(uint uMethod)
    {
        return LtKrnExports.L_DefaultDithering(uMethod);
    }

    internal static unsafe int L_DeleteBitmapListItems(HBITMAPLIST__* hList, uint uIndex, uint uCount)
    {
        return LtKrnExports.L_DeleteBitmapListItems((void*)hList, uIndex, uCount);
    }

    internal static unsafe int L_DestroyBitmapList(HBITMAPLIST__* hList)
    {
        return LtKrnExports.L_DestroyBitmapList((void*)hList);
    }

    /// <summary>
    /// Takes a source and a destination buffer. The wrapper enforces no ordering against
    /// L_StartDithering or L_StopDithering.
    /// </summary>
    internal static unsafe int L_DitherLine(_BITMAPHANDLE* pBitmap, byte* pBufferSrc, byte* pBufferDst)
    {
        return LtKrnExports.L_DitherLine((void*)pBitmap, pBufferSrc, pBufferDst);
    }

    internal static unsafe int L_CopyBitmapPalette(_BITMAPHANDLE* pDstBitmap, _BITMAPHANDLE* pSrcBitmap)
    {
        return LtKrnExports.L_CopyBitmapPalette((void*)pDstBitmap, (void*)pSrcBitmap);
    }

    /// <summary>
    /// The untyped result is reinterpreted as HPALETTE__*; the cast changes only the pointer's
    /// static type, not its value.
    /// </summary>
    internal static unsafe HPALETTE__* L_DupBitmapPalette(_BITMAPHANDLE* pBitmap)
    {
        return (HPALETTE__*)LtKrnExports.L_DupBitmapPalette((void*)pBitmap);
    }

    internal static unsafe HPALETTE__* L_DupPalette(HPALETTE__* hPalette)
    {
        return (HPALETTE__*)LtKrnExports.L_DupPalette((void*)hPalette);
    }

    /// <summary>
    /// nCol is uint here, unlike L_CompressRow. An int column cast in an unchecked context wraps,
    /// so -1 becomes 4294967295.
    /// </summary>
    internal static unsafe int L_ExpandRow(ushort* pRunBuffer, byte* pBuffer, uint nCol, int nWidth)
    {
        return LtKrnExports.L_ExpandRow(pRunBuffer, pBuffer, nCol, nWidth);
    }

    internal static unsafe int L_ExpandRows(ushort* pRun, byte* pBuffer, uint nWidth, uint nRows)
    {
        return LtKrnExports.L_ExpandRows(pRun, pBuffer, nWidth, nRows);
    }

    /// <summary>
    /// crFill is a uint color value forwarded unchanged; no packing or conversion happens in
    /// managed code.
    /// </summary>
    internal static unsafe int L_FillBitmap(_BITMAPHANDLE* pBitmap, uint crFill)
    {
        return LtKrnExports.L_FillBitmap((void*)pBitmap, crFill);
    }

    internal static unsafe int L_FlipBitmap(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_FlipBitmap((void*)pBitmap);
    }

    /// <summary>
    /// Returns void, so there is no status to check afterwards.
    /// </summary>
    internal static unsafe void L_FreeBitmap(_BITMAPHANDLE* pBitmap)
    {
        LtKrnExports.L_FreeBitmap((void*)pBitmap);
    }

    internal static unsafe int L_FreeUserMatchTable(uint* pTable)
    {
        return LtKrnExports.L_FreeUserMatchTable(pTable);
    }

    /// <summary>
    /// nIndex and nCount are forwarded without any range check against pPalette or the bitmap.
    /// </summary>
    internal static unsafe int L_GetBitmapColors(_BITMAPHANDLE* pBitmap, int nIndex, int nCount, tagRGBQUAD* pPalette)
    {
        return LtKrnExports.L_GetBitmapColors((void*)pBitmap, nIndex, nCount, (void*)pPalette);
    }

    /// <summary>
    /// The count is delivered only through puCount, which must point at writable uint storage. The
    /// int return is separate.
    /// </summary>
    internal static unsafe int L_GetBitmapListCount(HBITMAPLIST__* hList, uint* puCount)
    {
        return LtKrnExports.L_GetBitmapListCount((void*)hList, puCount);
    }

    internal static unsafe int L_GetBitmapListItem(HBITMAPLIST__* hList, uint uIndex, _BITMAPHANDLE* pBitmap, uint uStructSize)
    {
        return LtKrnExports.L_GetBitmapListItem((void*)hList, uIndex, (void*)pBitmap, uStructSize);
    }

    /// <summary>
    /// The native long result is returned without conversion, while the requested size goes in as
    /// ulong uBytes.
    /// </summary>
    internal static unsafe long L_GetBitmapRow(_BITMAPHANDLE* pBitmap, byte* pBuffer, int nRow, ulong uBytes)
    {
        return LtKrnExports.L_GetBitmapRow((void*)pBitmap, pBuffer, nRow, uBytes);
    }

    internal static unsafe long L_GetBitmapRowCol(_BITMAPHANDLE* pBitmap, byte* pBuffer, int nRow, int nCol, ulong uBytes)
    {
        return LtKrnExports.L_GetBitmapRowCol((void*)pBitmap, pBuffer, nRow, nCol, uBytes);
    }

    /// <summary>
    /// uWidth is ulong here, but L_PutBitmapRowColCompressed takes its width as uint.
    /// </summary>
    internal static unsafe long L_GetBitmapRowColCompressed(_BITMAPHANDLE* pBitmap, byte* pWorkBuffer, ushort* pRunBuffer, int nRow, int nCol, ulong uWidth)
    {
        return LtKrnExports.L_GetBitmapRowColCompressed((void*)pBitmap, pWorkBuffer, pRunBuffer, nRow, nCol, uWidth);
    }

    /// <summary>
    /// nRow and nLines are uint and the result is int, unlike L_GetBitmapRow, which takes int nRow
    /// and returns long.
    /// </summary>
    internal static unsafe int L_GetBitmapRowCompressed(_BITMAPHANDLE* pBitmap, byte* pWorkBuffer, ushort* pRunBuffer, uint nRow, uint nLines)
    {
        return LtKrnExports.L_GetBitmapRowCompressed((void*)pBitmap, pWorkBuffer, pRunBuffer, nRow, nLines);
    }

    internal static unsafe int L_GetFixedPalette(tagRGBQUAD* pPalette, int nBitsPerPixel)
    {
        return LtKrnExports.L_GetFixedPalette((void*)pPalette, nBitsPerPixel);
    }

    /// <summary>
    /// The uint color comes straight back; there is no separate status out-parameter.
    /// </summary>
    internal static unsafe uint L_GetPixelColor(_BITMAPHANDLE* pBitmap, int nRow, int nCol)
    {
        return LtKrnExports.L_GetPixelColor((void*)pBitmap, nRow, nCol);
    }

    /// <summary>
    /// Returns void. Input pixels are uint* and output is ushort*, while nMinVal and nMaxVal are
    /// long.
    /// </summary>
    internal static unsafe void L_Gray32To16(int nWidth, uint* pInPixel, ushort* pOutPixel, uint uMask16, int nShiftRight, long nMinVal, long nMaxVal)
    {
        LtKrnExports.L_Gray32To16(nWidth, pInPixel, pOutPixel, uMask16, nShiftRight, nMinVal, nMaxVal);
    }

    /// <summary>
    /// Same arguments as L_Gray32To16 except the output is byte*. The mask parameter keeps the name
    /// uMask16 and is forwarded as given.
    /// </summary>
    internal static unsafe void L_Gray32To8(int nWidth, uint* pInPixel, byte* pOutPixel, uint uMask16, int nShiftRight, long nMinVal, long nMaxVal)
    {
        LtKrnExports.L_Gray32To8(nWidth, pInPixel, pOutPixel, uMask16, nShiftRight, nMinVal, nMaxVal);
    }

    internal static unsafe int L_GrayScaleBitmap(_BITMAPHANDLE* pBitmap, int nBitsPerPixel)
    {
        return LtKrnExports.L_GrayScaleBitmap((void*)pBitmap, nBitsPerPixel);
    }

    /// <summary>
    /// Width and height are int here, unlike the uint sizes of L_CreateBitmap.
    /// </summary>
    internal static unsafe int L_InitBitmap(_BITMAPHANDLE* pBitmap, uint uStructSize, int nWidth, int nHeight, int nBitsPerPixel)
    {
        return LtKrnExports.L_InitBitmap((void*)pBitmap, uStructSize, nWidth, nHeight, nBitsPerPixel);
    }

    /// <summary>
    /// The list handle and the bitmap pointer are both cast to void* and forwarded in that order.
    /// </summary>
    internal static unsafe int L_InsertBitmapListItem(HBITMAPLIST__* hList, uint uIndex, _BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_InsertBitmapListItem((void*)hList, uIndex, (void*)pBitmap);
    }

    internal static unsafe int L_IsGrayScaleBitmap(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_IsGrayScaleBitmap((void*)pBitmap);
    }

    /// <summary>
    /// Has no pointer parameters and returns the native int unchanged.
    /// </summary>
    internal static int L_IsSupportLocked(uint uType)
    {
        return LtKrnExports.L_IsSupportLocked(uType);
    }

    /// <summary>
    /// px and py are int* so the native call can write results back into the caller's variables.
    /// Both must point at writable int storage.
    /// </summary>
    internal static unsafe int L_PointFromBitmap(_BITMAPHANDLE* pBitmap, int ViewPerspective, int* px, int* py)
    {
        return LtKrnExports.L_PointFromBitmap((void*)pBitmap, ViewPerspective, px, py);
    }

    internal static unsafe int L_PointToBitmap(_BITMAPHANDLE* pBitmap, int ViewPerspective, int* px, int* py)
    {
        return LtKrnExports.L_PointToBitmap((void*)pBitmap, ViewPerspective, px, py);
    }

    internal static unsafe int L_PutBitmapColors(_BITMAPHANDLE* pBitmap, int nIndex, int nCount, tagRGBQUAD* pPalette)
    {
        return LtKrnExports.L_PutBitmapColors((void*)pBitmap, nIndex, nCount, (void*)pPalette);
    }

    /// <summary>
    /// Mirrors L_GetBitmapRow: same parameter types and the same unconverted long result.
    /// </summary>
    internal static unsafe long L_PutBitmapRow(_BITMAPHANDLE* pBitmap, byte* pBuffer, int nRow, ulong uBytes)
    {
        return LtKrnExports.L_PutBitmapRow((void*)pBitmap, pBuffer, nRow, uBytes);
    }

    internal static unsafe long L_PutBitmapRowCol(_BITMAPHANDLE* pBitmap, byte* pBuffer, int nRow, int nCol, ulong uBytes)
    {
        return LtKrnExports.L_PutBitmapRowCol((void*)pBitmap, pBuffer, nRow, nCol, uBytes);
    }

    /// <summary>
    /// uWidth is uint here, but ulong in L_GetBitmapRowColCompressed.
    /// </summary>
    internal static unsafe long L_PutBitmapRowColCompressed(_BITMAPHANDLE* pBitmap, byte* pWorkBuffer, ushort* pRunBuffer, int nRow, int nCol, uint uWidth)
    {
        return LtKrnExports.L_PutBitmapRowColCompressed((void*)pBitmap, pWorkBuffer, pRunBuffer, nRow, nCol, uWidth);
    }

    internal static unsafe int L_PutBitmapRowCompressed(_BITMAPHANDLE* pBitmap, byte* pWorkBuffer, ushort* pRunBuffer, uint nRow, uint nLines)
    {
        return LtKrnExports.L_PutBitmapRowCompressed((void*)pBitmap, pWorkBuffer, pRunBuffer, nRow, nLines);
    }

    internal static unsafe int L_PutPixelColor(_BITMAPHANDLE* pBitmap, int nRow, int nCol, uint crColor)
    {
        return LtKrnExports.L_PutPixelColor((void*)pBitmap, nRow, nCol, crColor);
    }

    /// <summary>
    /// lprc is cast from tagRECT* to void*; the caller's rectangle storage is passed by address.
    /// </summary>
    internal static unsafe int L_RectFromBitmap(_BITMAPHANDLE* pBitmap, int ViewPerspective, tagRECT* lprc)
    {
        return LtKrnExports.L_RectFromBitmap((void*)pBitmap, ViewPerspective, (void*)lprc);
    }

    internal static unsafe int L_RectToBitmap(_BITMAPHANDLE* pBitmap, int nViewPerspective, tagRECT* lprc)
    {
        return LtKrnExports.L_RectToBitmap((void*)pBitmap, nViewPerspective, (void*)lprc);
    }

    internal static unsafe void L_ReleaseBitmap(_BITMAPHANDLE* pBitmap)
    {
        LtKrnExports.L_ReleaseBitmap((void*)pBitmap);
    }

    /// <summary>
    /// The list handle, index and bitmap pointer are forwarded with no bounds check on uIndex.
    /// </summary>
    internal static unsafe int L_RemoveBitmapListItem(HBITMAPLIST__* hList, uint uIndex, _BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_RemoveBitmapListItem((void*)hList, uIndex, (void*)pBitmap);
    }

    /// <summary>
    /// pResizeData is already void* and passes through uncast. pXSize and pYSize are int* that the
    /// native call may write through.
    /// </summary>
    internal static unsafe int L_Resize(byte* pBuffer, int nRow, int nBitsPerPixel, int* pXSize, int* pYSize, void* pResizeData)
    {
        return LtKrnExports.L_Resize(pBuffer, nRow, nBitsPerPixel, pXSize, pYSize, pResizeData);
    }

    /// <summary>
    /// Source comes first and destination second, the reverse of the CopyBitmap wrappers, which
    /// take the destination first.
    /// </summary>
    internal static unsafe int L_ResizeBitmap(_BITMAPHANDLE* pBitmapSrc, _BITMAPHANDLE* pDestBitmap, uint uFlags)
    {
        return LtKrnExports.L_ResizeBitmap((void*)pBitmapSrc, (void*)pDestBitmap, uFlags);
    }

    internal static unsafe int L_ReverseBitmap(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_ReverseBitmap((void*)pBitmap);
    }

    /// <summary>
    /// nAngle is an int passed straight through; crFill is forwarded as an unconverted uint color.
    /// </summary>
    internal static unsafe int L_RotateBitmap(_BITMAPHANDLE* pBitmap, int nAngle, uint uFlags, uint crFill)
    {
        return LtKrnExports.L_RotateBitmap((void*)pBitmap, nAngle, uFlags, crFill);
    }

    internal static unsafe int L_RotateBitmapViewPerspective(_BITMAPHANDLE* pBitmap, int nAngle)
    {
        return LtKrnExports.L_RotateBitmapViewPerspective((void*)pBitmap, nAngle);
    }

    /// <summary>
    /// pData and dwSize are forwarded together; the wrapper does not compare the size with the
    /// bitmap's dimensions.
    /// </summary>
    internal static unsafe int L_SetBitmapDataPointer(_BITMAPHANDLE* pBitmap, byte* pData, ulong dwSize)
    {
        return LtKrnExports.L_SetBitmapDataPointer((void*)pBitmap, pData, dwSize);
    }

    internal static unsafe int L_SetBitmapListItem(HBITMAPLIST__* hList, uint uIndex, _BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_SetBitmapListItem((void*)hList, uIndex, (void*)pBitmap);
    }

    /// <summary>
    /// Takes and returns uint*, the same type produced by L_CreateUserMatchTable.
    /// </summary>
    internal static unsafe uint* L_SetUserMatchTable(uint* pTable)
    {
        return LtKrnExports.L_SetUserMatchTable(pTable);
    }

    internal static unsafe int L_SizeBitmap(_BITMAPHANDLE* pBitmap, int nWidth, int nHeight, uint uFlags)
    {
        return LtKrnExports.L_SizeBitmap((void*)pBitmap, nWidth, nHeight, uFlags);
    }

    /// <summary>
    /// The palette pointer is cast to void*, and uColors is forwarded without being checked against
    /// it.
    /// </summary>
    internal static unsafe int L_StartDithering(_BITMAPHANDLE* pBitmap, tagRGBQUAD* pPalette, uint uColors)
    {
        return LtKrnExports.L_StartDithering((void*)pBitmap, (void*)pPalette, uColors);
    }

    /// <summary>
    /// Writes the resize context through ppResizeData. L_Resize, L_GetResizedRowCol, L_StopResize
    /// and L_StopResizeBitmap all accept a void* of the same type, but no pairing is enforced here.
    /// </summary>
    internal static unsafe int L_StartResize(int nOldWidth, int nOldHeight, int nNewWidth, int nNewHeight, void** ppResizeData)
    {
        return LtKrnExports.L_StartResize(nOldWidth, nOldHeight, nNewWidth, nNewHeight, ppResizeData);
    }

    internal static unsafe int L_StopDithering(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_StopDithering((void*)pBitmap);
    }

    internal static unsafe int L_StopResize(void* pResizeData)
    {
        return LtKrnExports.L_StopResize(pResizeData);
    }

    /// <summary>
    /// Destination comes before source, and the translated uint is returned with no status
    /// alongside it.
    /// </summary>
    internal static unsafe uint L_TranslateBitmapColor(_BITMAPHANDLE* pBitmapDst, _BITMAPHANDLE* pBitmapSrc, uint crColor)
    {
        return LtKrnExports.L_TranslateBitmapColor((void*)pBitmapDst, (void*)pBitmapSrc, crColor);
    }

    /// <summary>
    /// Takes only the bitmap pointer. L_ChangeBitmapCompression instead takes an explicit nComp
    /// value.
    /// </summary>
    internal static unsafe int L_ToggleBitmapCompression(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_ToggleBitmapCompression((void*)pBitmap);
    }

    /// <summary>
    /// nCol and nRow are int while uWidth and uHeight are uint, so the region's size cannot be
    /// negative without a cast.
    /// </summary>
    internal static unsafe int L_TrimBitmap(_BITMAPHANDLE* pBitmap, int nCol, int nRow, uint uWidth, uint uHeight)
    {
        return LtKrnExports.L_TrimBitmap((void*)pBitmap, nCol, nRow, uWidth, uHeight);
    }

    /// <summary>
    /// In C#, char* points to UTF-16 code units, and a managed string must be pinned for the call.
    /// Returns void, so there is no status.
    /// </summary>
    internal static unsafe void L_UnlockSupport(uint uType, char* pKey)
    {
        LtKrnExports.L_UnlockSupport(uType, pKey);
    }

    /// <summary>
    /// Has no parameters; the native int is returned as is.
    /// </summary>
    internal static int L_KernelHasExpired()
    {
        return LtKrnExports.L_KernelHasExpired();
    }

    internal static unsafe int L_FlipBitmapViewPerspective(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_FlipBitmapViewPerspective((void*)pBitmap);
    }

    internal static unsafe int L_ReverseBitmapViewPerspective(_BITMAPHANDLE* pBitmap)
    {
        return LtKrnExports.L_ReverseBitmapViewPerspective((void*)pBitmap);
    }

    /// <summary>
    /// The resize context is forwarded uncast as void*, along with the caller's buffer and uBytes.
    /// </summary>
    internal static unsafe int L_GetResizedRowCol(void* pResizeData, byte* pBuffer, int nRow, int nCol, ulong uBytes)
    {
        return LtKrnExports.L_GetResizedRowCol(pResizeData, pBuffer, nRow, nCol, uBytes);
    }

    internal static unsafe int L_StopResizeBitmap(void* pResizeData)
    {
        return LtKrnExports.L_StopResizeBitmap(pResizeData);
    }

    /// <summary>
    /// Same argument shape as L_CopyBitmapListItems, including the void** cast that lets the native
    /// side write a list handle back.
    /// </summary>
    internal static unsafe int L_MoveBitmapListItems(HBITMAPLIST__** phList, HBITMAPLIST__* hList, uint uIndex, uint uCount)
    {
        return LtKrnExports.L_MoveBitmapListItems((void**)phList, (void*)hList, uIndex, uCount);
    }

    internal static unsafe int L_ChangeBitmapCompression(_BITMAPHANDLE* pBitmap, int nComp)
    {
        return LtKrnExports.L_ChangeBitmapCompression((void*)pBitmap, nComp);
    }

    /// <summary>
    /// pData is already void* and passes through uncast. L_PutPixelData uses the identical
    /// parameter list.
    /// </summary>
    internal static unsafe int L_GetPixelData(_BITMAPHANDLE* pBitmap, void* pData, int nRow, int nCol, ulong uBytes)
    {
        return LtKrnExports.L_GetPixelData((void*)pBitmap, pData, nRow, nCol, uBytes);
    }

    internal static unsafe int L_PutPixelData(_BITMAPHANDLE* pBitmap, void* pData, int nRow, int nCol, ulong uBytes)
    {
        return LtKrnExports.L_PutPixelData((void*)pBitmap, pData, nRow, nCol, uBytes);
    }

    /// <summary>
    /// Takes no pointer, so it is not unsafe. L_GetDefaultMemoryType returns the value through a
    /// uint* instead.
    /// </summary>
    internal static int L_SetDefaultMemoryType(uint uMemory)
    {
        return LtKrnExports.L_SetDefaultMemoryType(uMemory);
    }

    internal static unsafe int L_GetDefaultMemoryType(uint* puMemory)
    {
        return LtKrnExports.L_GetDefaultMemoryType(puMemory);
    }

    /// <summary>
    /// Five thresholds plus uFlags are forwarded by value. Their int and long widths match the
    /// out-pointers of L_GetMemoryThresholds.
    /// </summary>
    internal static int L_SetMemoryThresholds(int nTiledThreshold, long nMaxConvSize, long nTileSize, int nConvTiles, int nConvBuffers, uint uFlags)
    {
        return LtKrnExports.L_SetMemoryThresholds(nTiledThreshold, nMaxConvSize, nTileSize, nConvTiles, nConvBuffers, uFlags);
    }

    /// <summary>
    /// Returns void, so its only output is the five pointers. Each must point at writable storage
    /// of its exact width, int or long.
    /// </summary>
    internal static unsafe void L_GetMemoryThresholds(int* pnTiledThreshold, long* pnMaxConvSize, long* pnTileSize, int* pnConvTiles, int* pnConvBuffers)
    {
        LtKrnExports.L_GetMemoryThresholds(pnTiledThreshold, pnMaxConvSize, pnTileSize, pnConvTiles, pnConvBuffers);
    }

    internal static unsafe int L_SetBitmapMemoryInfo(_BITMAPHANDLE* pBitmap, uint uMemory, long uTileSize, uint uTotalTiles, uint uConvTiles, uint uMaxTileViews, uint uTileViews, uint uFlags)
    {
        return LtKrnExports.L_SetBitmapMemoryInfo((void*)pBitmap, uMemory, uTileSize, uTotalTiles, uConvTiles, uMaxTileViews, uTileViews, uFlags);
    }

    /// <summary>
    /// Every value comes back through a pointer, and the int return is a separate status.
    /// </summary>
    internal static unsafe int L_GetBitmapMemoryInfo(_BITMAPHANDLE* pBitmap, uint* puMemory, long* puTileSize, uint* puTotalTiles, uint* puConvTiles, uint* puMaxTileViews, uint* puTileViews)
    {
        return LtKrnExports.L_GetBitmapMemoryInfo((void*)pBitmap, puMemory, puTileSize, puTotalTiles, puConvTiles, puMaxTileViews, puTileViews);
    }

    internal static unsafe int L_SetTempDirectory(char* pszTempDir)
    {
        return LtKrnExports.L_SetTempDirectory(pszTempDir);
    }

    /// <summary>
    /// The caller supplies both the char buffer and uSize; the wrapper forwards them without
    /// checking either.
    /// </summary>
    internal static unsafe int L_GetTempDirectory(char* pszTempDir, ulong uSize)
    {
        return LtKrnExports.L_GetTempDirectory(pszTempDir, uSize);
    }

    /// <summary>
    /// Both the bitmap and the palette handle are cast to void* and forwarded in that order.
    /// </summary>
    internal static unsafe int L_SetBitmapPalette(_BITMAPHANDLE* pBitmap, HPALETTE__* hPalette)
    {
        return LtKrnExports.L_SetBitmapPalette((void*)pBitmap, (void*)hPalette);
    }

    /// <summary>
    /// Column, row, width and height are int and are forwarded without clipping against the bitmap.
    /// </summary>
    internal static unsafe int L_ScrambleBitmap(_BITMAPHANDLE* pBitmap, int nColStart, int nRowStart, int nWidth, int nHeight, uint uKey, uint uFlags)
    {
        return LtKrnExports.L_ScrambleBitmap((void*)pBitmap, nColStart, nRowStart, nWidth, nHeight, uKey, uFlags);
    }

    internal static unsafe int L_SetOverlayBitmap(_BITMAPHANDLE* pBitmap, int nIndex, _BITMAPHANDLE* pOverlayBitmap, uint uFlags)
    {
        return LtKrnExports.L_SetOverlayBitmap((void*)pBitmap, nIndex, (void*)pOverlayBitmap, uFlags);
    }

    /// <summary>
    /// uStructSize is supplied by the caller and sits between the overlay pointer and uFlags.
    /// </summary>
    internal static unsafe int L_GetOverlayBitmap(_BITMAPHANDLE* pBitmap, int nIndex, _BITMAPHANDLE* pOverlayBitmap, uint uStructSize, uint uFlags)
    {
        return LtKrnExports.L_GetOverlayBitmap((void*)pBitmap, nIndex, (void*)pOverlayBitmap, uStructSize, uFlags);
    }

    internal static unsafe int L_SetOverlayAttributes(_BITMAPHANDLE* pBitmap, int nIndex, _OVERLAYATTRIBUTES* pOverlayAttributes, uint uFlags)
    {
        return LtKrnExports.L_SetOverlayAttributes((void*)pBitmap, nIndex, (void*)pOverlayAttributes, uFlags);
    }

    /// <summary>
    /// Mirrors L_SetOverlayAttributes but adds uStructSize before uFlags.
    /// </summary>
    internal static unsafe int L_GetOverlayAttributes(_BITMAPHANDLE* pBitmap, int nIndex, _OVERLAYATTRIBUTES* pOverlayAttributes, uint uStructSize, uint uFlags)
    {
        return LtKrnExports.L_GetOverlayAttributes((void*)pBitmap, nIndex, (void*)pOverlayAttributes, uStructSize, uFlags);
    }

    internal static unsafe int L_UpdateBitmapOverlayBits(_BITMAPHANDLE* pBitmap, int nIndex, uint uFlags)
    {
        return LtKrnExports.L_UpdateBitmapOverlayBits((void*)pBitmap, nIndex, uFlags);
    }

    /// <summary>
    /// The overlay count is written through puCount; the int return is the native status.
    /// </summary>
    internal static unsafe int L_GetOverlayCount(_BITMAPHANDLE* pBitmap, uint* puCount, uint uFlags)
    {
        return LtKrnExports.L_GetOverlayCount((void*)pBitmap, puCount, uFlags);
    }

    /// <summary>
    /// The untyped result is reinterpreted as HDC__*. L_DeleteLeadDC takes this same type and casts
    /// it back to void*.
    /// </summary>
    internal static unsafe HDC__* L_CreateLeadDC(_BITMAPHANDLE* pBitmap)
    {
        return (HDC__*)LtKrnExports.L_CreateLeadDC((void*)pBitmap);
    }

    internal static unsafe int L_DeleteLeadDC(HDC__* hDC)
    {
        return LtKrnExports.L_DeleteLeadDC((void*)hDC);
    }

    /// <summary>
    /// The source bitmap comes first and the alpha bitmap second, followed by a caller-supplied
    /// uStructSize.
    /// </summary>
    internal static unsafe int L_GetBitmapAlpha(_BITMAPHANDLE* pBitmap, _BITMAPHANDLE* pAlpha, uint uStructSize)
    {
        return LtKrnExports.L_GetBitmapAlpha((void*)pBitmap, (void*)pAlpha, uStructSize);
    }
}
