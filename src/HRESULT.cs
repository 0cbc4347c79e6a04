/*
 * Named HRESULT codes for comparison with the result codes of failed COM or Win32 calls.
 */
namespace BraneDex.Lib
{
    // http://www.codeproject.com/Articles/33004/List-of-Common-HRESULT-Values
    public static class HRESULT
    {
        public const int S_OK = 0x0;
        /// <summary>
        /// unchecked lets codes with the high failure bit set, which exceed int.MaxValue, be stored
        /// as negative int constants, matching the signed Exception.HResult.
        /// </summary>
        public const int E_NOTIMPL = unchecked((int)0x80004001);
        public const int E_POINTER = unchecked((int)0x80004003);
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int ERROR_FILE_NOT_FOUND = unchecked((int)0x80070002);
        public const int ERROR_PATH_NOT_FOUND = unchecked((int)0x80070003);
        public const int ERROR_ACCESS_DENIED = unchecked((int)0x80070005);
        public const int ERROR_INVALID_DATA = unchecked((int)0x8007000D);
        public const int ERROR_OUTOFMEMORY = unchecked((int)0x8007000E);
        public const int ERROR_TOO_MANY_CMDS = unchecked((int)0x80070038);
        public const int ERROR_NOT_SUPPORTED = unchecked((int)0x80070032);
        public const int ERROR_FILE_EXISTS = unchecked((int)0x80070050);
        public const int ERROR_INVALID_PARAMETER = unchecked((int)0x80070057);
        /// <summary>
        /// E_INVALIDARG has the same value as ERROR_INVALID_PARAMETER, so the two names cannot both
        /// appear as case labels in one switch.
        /// </summary>
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int ERROR_INSUFFICIENT_BUFFER = unchecked((int)0x8007007A);
        public const int WSAECONNABORTED = unchecked((int)0x80072745);
        public const int WSAECONNRESET = unchecked((int)0x80072746);
    }
}
