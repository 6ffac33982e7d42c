/*
 * Wraps the exported functions of the native library crp32dll.dll in instance methods of BelnoRex.
 * These methods convert arguments, own any unmanaged buffers, and record which call ran and what
 * it returned. Each wrapper stores a function code in _nLastFunctionCode before its native call
 * and the result in _nLastErrorCode after it, so GetLastError can hand that pair to the native
 * explainer. Floating-license data arrives as a packed block of 76-byte FLS_REC records, which
 * FloatingLicenseTakeSnapshot copies into a fixed array for FloatingLicenseGetRecord to read
 * later. Drive data is fetched once by GetDriveData and cached for three getters.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ElsaLin
{
	/// <summary>
	/// The managed state lives in each instance: the last call pair, the snapshot array and its
	/// count, and the cached drive strings. A snapshot or drive query made through one instance is
	/// therefore only readable through that same instance.
	/// </summary>
	public class BelnoRex
	{
		/// <summary>
		/// Sizes both the snapshot array and the unmanaged buffer in FloatingLicenseTakeSnapshot:
		/// 127 records of 76 bytes, 9652 bytes in all.
		/// </summary>
		const int ABS_MAX_USERS = 127;
		/// <summary>
		/// Exact byte count moved in each direction by SetCustomInfoBytes and GetCustomInfoBytes;
		/// the caller's array must hold at least this many elements.
		/// </summary>
		const int MAX_CUSTOMBYTELEN = 500;
		/// <summary>
		/// These two values feed CKMaxLengthEnum; the name fields inside FLS_REC hold 16 bytes
		/// each.
		/// </summary>
		const int MAXCOMPUTERNAMELEN = 15;	// N.B. Not to be confused with
		const int MAXUSERNAMELEN = 15;		// CKMaxLen enumerators!
		
		/// <summary>
		/// Set by each wrapper before its native call and read by GetLastError together with
		/// _nLastErrorCode.
		/// </summary>
		private CKExplainEnum _nLastFunctionCode; // Which function called BelnoRex
		/// <summary>
		/// Holds whatever the last native call returned, even when that value is a count, level or
		/// version rather than an error; calls that return nothing, and the explain calls, store
		/// CKCodeOk instead.
		/// </summary>
		private int _nLastErrorCode; // The error code associated with that function

		[StructLayout(LayoutKind.Explicit)]
		private struct CustomByte
		{
			[FieldOffset(0)] public byte [] data;
		};

		/// <summary>
		/// Mirrors the native snapshot record byte for byte: id at 0, update at 2, status at 6,
		/// starttime at 8, a 16-byte user name at 12, a 16-byte computer name at 28 and 32 spare
		/// bytes at 44, ending at 76. Offsets are packed with no alignment padding, which is why
		/// explicit layout is used and why update sits at offset 2. Because every field is a
		/// scalar, Marshal.PtrToStructure can copy a record straight out of unmanaged memory.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct FLS_REC
		{
		// For user name and computer name, do not write directly into
		// the userName or computerName fields. Use the utility functions defined below
			[FieldOffset(0)] public short id;
			[FieldOffset(2)] public int update;
			[FieldOffset(6)] public short status;	// For floating licenses
			[FieldOffset(8)] public int starttime;
			[FieldOffset(12)] public byte userName1;
			[FieldOffset(13)] public byte userName2;
			[FieldOffset(14)] public byte userName3;
			[FieldOffset(15)] public byte userName4;
			[FieldOffset(16)] public byte userName5;
			[FieldOffset(17)] public byte userName6;
			[FieldOffset(18)] public byte userName7;
			[FieldOffset(19)] public byte userName8;
			[FieldOffset(20)] public byte userName9;
			[FieldOffset(21)] public byte userName10;
			[FieldOffset(22)] public byte userName11;
			[FieldOffset(23)] public byte userName12;
			[FieldOffset(24)] public byte userName13;
			[FieldOffset(25)] public byte userName14;
			[FieldOffset(26)] public byte userName15;
			[FieldOffset(27)] public byte userName16;		
			[FieldOffset(28)] public byte computerName1;
			[FieldOffset(29)] public byte computerName2;
			[FieldOffset(30)] public byte computerName3;
			[FieldOffset(31)] public byte computerName4;
			[FieldOffset(32)] public byte computerName5;
			[FieldOffset(33)] public byte computerName6;
			[FieldOffset(34)] public byte computerName7;
			[FieldOffset(35)] public byte computerName8;
			[FieldOffset(36)] public byte computerName9;
			[FieldOffset(37)] public byte computerName10;
			[FieldOffset(38)] public byte computerName11;
			[FieldOffset(39)] public byte computerName12;
			[FieldOffset(40)] public byte computerName13;
			[FieldOffset(41)] public byte computerName14;
			[FieldOffset(42)] public byte computerName15;
			[FieldOffset(43)] public byte computerName16;
			[FieldOffset(44)] public byte spare1;
			[FieldOffset(45)] public byte spare2;
			[FieldOffset(46)] public byte spare3;
			[FieldOffset(47)] public byte spare4;
			[FieldOffset(48)] public byte spare5;
			[FieldOffset(49)] public byte spare6;
			[FieldOffset(50)] public byte spare7;
			[FieldOffset(51)] public byte spare8;
			[FieldOffset(52)] public byte spare9;
			[FieldOffset(53)] public byte spare10;
			[FieldOffset(54)] public byte spare11;
			[FieldOffset(55)] public byte spare12;
			[FieldOffset(56)] public byte spare13;
			[FieldOffset(57)] public byte spare14;
			[FieldOffset(58)] public byte spare15;
			[FieldOffset(59)] public byte spare16;
			[FieldOffset(60)] public byte spare17;
			[FieldOffset(61)] public byte spare18;
			[FieldOffset(62)] public byte spare19;
			[FieldOffset(63)] public byte spare20;
			[FieldOffset(64)] public byte spare21;
			[FieldOffset(65)] public byte spare22;
			[FieldOffset(66)] public byte spare23;
			[FieldOffset(67)] public byte spare24;
			[FieldOffset(68)] public byte spare25;
			[FieldOffset(69)] public byte spare26;
			[FieldOffset(70)] public byte spare27;
			[FieldOffset(71)] public byte spare28;
			[FieldOffset(72)] public byte spare29;
			[FieldOffset(73)] public byte spare30;
			[FieldOffset(74)] public byte spare31;
			[FieldOffset(75)] public byte spare32;
    
			/// <summary>
			/// Gathers the 16 user-name bytes and decodes those before the first zero byte as
			/// UTF-8; if none of the 16 is zero, the whole field is used. Example: bytes
			/// 'b','o','b',0,… give len 3 and "bob".
			/// </summary>
			public string GetUserName()
			{
				byte [] t = {	userName1, userName2, userName3, userName4,
					userName5, userName6, userName7, userName8, 
					userName9, userName10, userName11, userName12,
					userName13, userName14, userName15, userName16, 0};

				// Starting at 16 covers a name that fills the field with no terminator; the loop
				// only lowers len when it meets a zero byte.
				int len = 16;
				for (int i = 0; i < 16; i++)
				{
					if (t[i] == 0)
					{
						len = i;
						break;
					}
				}
				byte [] bytes = new byte[len];
				for (int i = 0; i < len; i++)
				{
					bytes[i]=t[i];
				}
				// The parameterless UTF8Encoding substitutes invalid sequences instead of
				// throwing, so a multibyte character cut off at the field end decodes to a
				// replacement character.
				UTF8Encoding decodeString = new UTF8Encoding();
				return decodeString.GetString(bytes);
			}

			/// <summary>
			/// Encodes the string as UTF-8, keeps at most the first 16 bytes and zero-fills the
			/// rest. A shorter name is therefore terminated for GetUserName, and bytes left by an
			/// earlier, longer name are cleared. Truncation counts bytes, not characters: a 20-byte
			/// name keeps bytes 0 to 15 only.
			/// </summary>
			public void PutUserName(string input)
			{
				byte [] t = new byte[17];
				for (int i = 0; i < 17; i++)
				{
					t[i] = 0;
				}
				UTF8Encoding encodeString = new UTF8Encoding();
				// A null input makes GetBytes throw ArgumentNullException before any field is
				// changed.
				byte [] input_bytes = encodeString.GetBytes(input);
				int len = input_bytes.Length;
				if (input_bytes.Length > 16)
					len = 16;
				for (int i = 0; i < len; i++)
				{
					t[i]=input_bytes[i];
				}
				// All sixteen fields are written, so every position at or past len ends up zero.
				userName1 = t[0];
				userName2 = t[1];
				userName3 = t[2];
				userName4 = t[3];
				userName5 = t[4];
				userName6 = t[5];
				userName7 = t[6];
				userName8 = t[7];
				userName9 = t[8];
				userName10 = t[9];
				userName11 = t[10];
				userName12 = t[11];
				userName13 = t[12];
				userName14 = t[13];
				userName15 = t[14];
				userName16 = t[15];
			}

			/// <summary>
			/// Same scan-and-decode as GetUserName, applied to the computer-name bytes at offsets
			/// 28 to 43.
			/// </summary>
			public string GetComputerName()
			{
				byte [] computerArray = {	computerName1, computerName2, computerName3, computerName4,
												computerName5, computerName6, computerName7, computerName8, 
												computerName9, computerName10, computerName11, computerName12,
												computerName13, computerName14, computerName15, computerName16, 0};

				int len = 16;
				for (int i = 0; i < 16; i++)
				{
					if (computerArray[i] == 0)
					{
						len = i;
						break;
					}
				}
				byte [] bytes = new byte[len];
				for (int i = 0; i < len; i++)
				{
					bytes[i]=computerArray[i];
				}
				UTF8Encoding decodeString = new UTF8Encoding();
				return decodeString.GetString(bytes);
			}

			/// <summary>
			/// Same encode, 16-byte cap and zero fill as PutUserName, writing offsets 28 to 43.
			/// </summary>
			public void PutComputerName(string input)
			{
				byte [] t = new byte[17];
				for (int i = 0; i < 17; i++)
				{
					t[i] = 0;
				}
				UTF8Encoding encodeString = new UTF8Encoding();
				byte [] input_bytes = encodeString.GetBytes(input);
				int len = input_bytes.Length;
				if (input_bytes.Length > 16)
					len = 16;
				for (int i = 0; i < len; i++)
				{
					t[i]=input_bytes[i];
				}
				computerName1 = t[0];
				computerName2 = t[1];
				computerName3 = t[2];
				computerName4 = t[3];
				computerName5 = t[4];
				computerName6 = t[5];
				computerName7 = t[6];
				computerName8 = t[7];
				computerName9 = t[8];
				computerName10 = t[9];
				computerName11 = t[10];
				computerName12 = t[11];
				computerName13 = t[12];
				computerName14 = t[13];
				computerName15 = t[14];
				computerName16 = t[15];
			}

			/// <summary>
			/// Reads the 32 spare bytes at offsets 44 to 75 as a zero-terminated UTF-8 string. If
			/// the area holds binary data with an early zero byte, only the bytes before that zero
			/// are returned.
			/// </summary>
			public string GetSpare()
			{
				byte [] spareArray = {	spare1, spare2, spare3, spare4,
										spare5, spare6, spare7, spare8, 
										spare9, spare10, spare11, spare12,
										spare13, spare14, spare15, spare16, 
										spare17, spare18, spare19, spare20, 
										spare21, spare22, spare23, spare24, 
										spare25, spare26, spare27, spare28, 
										spare29, spare30, spare31, spare32, 0};

				// Default of 32 covers a spare area with no zero byte in it.
				int len = 32;
				for (int i = 0; i < 32; i++)
				{
					if (spareArray[i] == 0)
					{
						len = i;
						break;
					}
				}
				byte [] bytes = new byte[len];
				for (int i = 0; i < len; i++)
				{
					bytes[i]=spareArray[i];
				}
				UTF8Encoding decodeString = new UTF8Encoding();
				return decodeString.GetString(bytes);
			}

			/// <summary>
			/// Writes at most 32 UTF-8 bytes and zero-fills the remainder; a 40-byte input keeps
			/// bytes 0 to 31.
			/// </summary>
			public void PutSpare(string input)
			{
				byte [] t = new byte[33];
				for (int i = 0; i < 33; i++)
				{
					t[i] = 0;
				}
				UTF8Encoding encodeString = new UTF8Encoding();
				byte [] input_bytes = encodeString.GetBytes(input);
				int len = input_bytes.Length;
				if (input_bytes.Length > 32)
					len = 32;
				for (int i = 0; i < len; i++)
				{
					t[i]=input_bytes[i];
				}
				spare1 = t[0];
				spare2 = t[1];
				spare3 = t[2];
				spare4 = t[3];
				spare5 = t[4];
				spare6 = t[5];
				spare7 = t[6];
				spare8 = t[7];
				spare9 = t[8];
				spare10 = t[9];
				spare11 = t[10];
				spare12 = t[11];
				spare13 = t[12];
				spare14 = t[13];
				spare15 = t[14];
				spare16 = t[15];
				spare17 = t[16];
				spare18 = t[17];
				spare19 = t[18];
				spare20 = t[19];
				spare21 = t[20];
				spare22 = t[21];
				spare23 = t[22];
				spare24 = t[23];
				spare25 = t[24];
				spare26 = t[25];
				spare27 = t[26];
				spare28 = t[27];
				spare29 = t[28];
				spare30 = t[29];
				spare31 = t[30];
				spare32 = t[31];
			}
		};
   
		/// <summary>
		/// FloatingLicenseTakeSnapshot overwrites every one of the 127 slots on each call, while
		/// FloatingLicenseGetRecord reads only slots below _nFloatingEntries.
		/// </summary>
		private	FLS_REC [] _recFloating = new FLS_REC[ABS_MAX_USERS];
		/// <summary>
		/// Count from the last snapshot. It stays zero until FloatingLicenseTakeSnapshot has run,
		/// so FloatingLicenseGetRecord rejects any non-negative index before then.
		/// </summary>
		private int _nFloatingEntries = 0;

		/// <summary>
		/// Cached by GetDriveData and returned by the three drive getters. They are empty until
		/// GetDriveData runs; after a run they hold whatever the native call left in its buffers,
		/// even if it returned an error.
		/// </summary>
		string _strDriveModel = "";
		string _strDriveSerial = "";
		string _strDriveFirmware = "";
   
		/// <summary>
		/// The entry points below take ANSI strings. A StringBuilder argument is a caller-allocated
		/// buffer that the native side writes into, so the capacity chosen in each wrapper is the
		/// space offered.
		/// </summary>
		[DllImport("crp32dll.dll", EntryPoint = "InitElsalin")]
		private static extern int _InitElsaLin([MarshalAs(UnmanagedType.LPStr)] string strFilePath,
											   [MarshalAs(UnmanagedType.LPStr)] string strMasterKey,
											   [MarshalAs(UnmanagedType.LPStr)] string strUserKey,
											   int nAllowFloppy,
											   int nNetworkTimeout);

		[DllImport("crp32dll.dll", EntryPoint = "ckChallenge")]
		private static extern int _CKChallenge(int nRandom1, int nRandom2);
    
		[DllImport("crp32dll.dll", EntryPoint = "elsalinVersion")]
		private static extern int _ElsaLinVersion();
    
		[DllImport("crp32dll.dll", EntryPoint = "DirectTransfer")]
		private static extern int _DirectTransfer([MarshalAs(UnmanagedType.LPStr)] string target);
    
		[DllImport("crp32dll.dll", EntryPoint = "EndElsalin")]
		private static extern void _EndElsaLin();
    
		[DllImport("crp32dll.dll", EntryPoint = "ExplainErr")]
		private static extern string _ExplainErr(int nFunctionCode, int nErrorCode);

		[DllImport("crp32dll.dll", EntryPoint = "ExplainErr2")]
		private static extern void _ExplainErr2(int nFunctionCode, int nErrorCode, [MarshalAs(UnmanagedType.LPStr)] StringBuilder message);

		[DllImport("crp32dll.dll", EntryPoint = "Get1RestInfo")]
		private static extern int _Get1RestInfo(int which);

		[DllImport("crp32dll.dll", EntryPoint = "GetAuthorization")]
		private static extern int _GetAuthorization(ref int level, int decrement);
    
		[DllImport("crp32dll.dll", EntryPoint = "GetAuthorization2")]
		private static extern int _GetAuthorization2(int decrement);
    
		[DllImport("crp32dll.dll", EntryPoint = "GetCustomInfoBytes")]
		private static extern int _GetCustomInfoBytes(IntPtr buf);
    
		[DllImport("crp32dll.dll", EntryPoint = "GetLevel")]
		private static extern int _GetLevel(int numDefineOpts);
    
		[DllImport("crp32dll.dll", EntryPoint = "GetNetHandle")]
		private static extern int _GetNetHandle();
    
		[DllImport("crp32dll.dll", EntryPoint = "GetNumCopies")]
		private static extern int _GetNumCopies();
    
		[DllImport("crp32dll.dll", EntryPoint = "GetNumMultiUsers")]
		private static extern int _GetNumMultiUsers();
    
		[DllImport("crp32dll.dll", EntryPoint = "GetOption")]
		private static extern int _GetOption(int numDefineOpts, int optnum);

		[DllImport("crp32dll.dll", EntryPoint = "GetRestrictionInfo")]
		private static extern int _GetRestrictionInfo(ref int authopt, ref int start_date, ref int num_allowed, ref int num_used);
    
		[DllImport("crp32dll.dll", EntryPoint = "GetSiteCode")]
		private static extern int _GetSiteCode([MarshalAs(UnmanagedType.LPStr)] StringBuilder site_code);

		[DllImport("crp32dll.dll", EntryPoint = "GetSiteCode2")]
		private static extern string _GetSiteCode2();
    
		[DllImport("crp32dll.dll", EntryPoint = "KillLicense")]
		private static extern int _KillLicense([MarshalAs(UnmanagedType.LPStr)] StringBuilder confirmCode);

		[DllImport("crp32dll.dll", EntryPoint = "readyToTry")]
		private static extern int _ReadyToTry(int authlevel, int numDays);

		[DllImport("crp32dll.dll", EntryPoint = "readyToTryDays")]
		private static extern int _ReadyToTryDays(int authlevel, int numDays, int version, int copies);

		[DllImport("crp32dll.dll", EntryPoint = "readyToTryRuns")]
		private static extern int _ReadyToTryRuns(int authlevel, int numDays, int version, int copies);
    
		[DllImport("crp32dll.dll", EntryPoint = "RegisterTransfer")]
		private static extern int _RegisterTransfer([MarshalAs(UnmanagedType.LPStr)] string target);

		[DllImport("crp32dll.dll", EntryPoint = "SaveSiteKey")]
		private static extern int _SaveSiteKey([MarshalAs(UnmanagedType.LPStr)] string sitekey);
    
		[DllImport("crp32dll.dll", EntryPoint = "SetCustomInfoBytes")]
		private static extern int _SetCustomInfoBytes(IntPtr buf);
    
		[DllImport("crp32dll.dll", EntryPoint = "SetNetHandle")]
		private static extern void _SetNetHandle(int net_handle);
    
		[DllImport("crp32dll.dll", EntryPoint = "TransferIn")]
		private static extern int _TransferIn([MarshalAs(UnmanagedType.LPStr)] string target);
    
		[DllImport("crp32dll.dll", EntryPoint = "TransferOut")]
		private static extern int _TransferOut([MarshalAs(UnmanagedType.LPStr)] string target);

		[DllImport("crp32dll.dll", EntryPoint = "CKChallenge32")]
		private static extern int _CKChallenge32(int random1, int random2);

		[DllImport("crp32dll.dll", EntryPoint = "AcquireLicense")]
		private static extern int _AcquireLicense([MarshalAs(UnmanagedType.LPStr)] string licensePath);

		/// <summary>
		/// The wrapper passes the buffer size in bytes, receives the record count through
		/// numEntries and reads records from buf in 76-byte steps.
		/// </summary>
		[DllImport("crp32dll.dll", EntryPoint = "FloatingLicenseSnapshot")]
		private static extern int _FloatingLicenseSnapshot(int bufSize, ref int numEntries, IntPtr buf);

		[DllImport("crp32dll.dll", EntryPoint = "CKTimeString")]
		private static extern string _CKTimeString([MarshalAs(UnmanagedType.LPStr)] StringBuilder stringbuf, int cktime); 

		[DllImport("crp32dll.dll", EntryPoint = "GetDrivePermanentSerialData")]
		private static extern int _GetDrivePermanentSerialData([MarshalAs(UnmanagedType.LPStr)] StringBuilder model, [MarshalAs(UnmanagedType.LPStr)] StringBuilder serial, [MarshalAs(UnmanagedType.LPStr)] StringBuilder firmware); 

        /// <summary>
        /// Puts a zeroed record in every slot, so a slot never filled by a snapshot reads back as
        /// id 0 with empty names.
        /// </summary>
        public BelnoRex()
		{
			for (int i = 0; i < ABS_MAX_USERS; i++)
				_recFloating[i] = new FLS_REC();
		}

		/// <summary>
		/// The native initializer runs only when all three strings are non-null. Otherwise the
		/// method returns CKInternalNullPointer (-1001) and records it under CKElsaLinCOMInternal,
		/// so the pair read by GetLastError names the wrapper, not initialization, as the source.
		/// nAllowFloppy and nNetworkTimeout pass through unchecked.
		/// </summary>
		public int InitElsaLin(string strFilePath,string strMasterKey,string strUserKey,int nAllowFloppy,int nNetworkTimeout)
		{
			// This starting value is always replaced by one branch or the other.
			int ret = (int)CKInternalErrorEnum.CKInternalUndef;
			if (strFilePath != null && strMasterKey != null && strUserKey != null)
			{
				_nLastFunctionCode = CKExplainEnum.CKInitializeError;
				ret = _InitElsaLin(strFilePath,strMasterKey,strUserKey,nAllowFloppy,nNetworkTimeout);
				_nLastErrorCode = ret;
			}
			else
			{
				ret = (int)CKInternalErrorEnum.CKInternalNullPointer;
				_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				_nLastErrorCode = (int)CKInternalErrorEnum.CKInternalNullPointer;
			}
			return ret;
		}
		
		/// <summary>
		/// Returns the native result unchanged and also stores it as the last error code under
		/// CKAuthError; most wrappers below follow this same pattern with their own function code.
		/// </summary>
		public int CKChallenge(int nRandom1, int nRandom2)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _CKChallenge(nRandom1, nRandom2);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The version number goes into _nLastErrorCode, so GetLastError called right after this
		/// passes the version value to the explainer as though it were an error code.
		/// </summary>
		public int ElsaLinVersion()
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _ElsaLinVersion();
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The directory string is passed as is; the result is recorded under
		/// CKDirectTransferError.
		/// </summary>
		public int DirectTransfer(string strDirectory)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKDirectTransferError;
			return_val = _DirectTransfer(strDirectory);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The native call returns nothing, so CKCodeOk is stored once it has returned.
		/// </summary>
		public void EndElsaLin()
		{
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			_EndElsaLin();
			_nLastErrorCode = (int)CKCodeErrorEnum.CKCodeOk;
		}

		/// <summary>
		/// Overwrites the stored pair with CKAuthError and CKCodeOk, then asks the native side for
		/// the text of the pair given as arguments, which need not be the stored one.
		/// </summary>
		public string ExplainErr(BelnoRex.CKExplainEnum nFunctionCode, int nErrorCode)
		{
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			_nLastErrorCode = (int)CKCodeErrorEnum.CKCodeOk;
			return _ExplainErr((int)nFunctionCode,nErrorCode);
		}

		/// <summary>
		/// Offers a 10000-character buffer for the native side to write the message into and
		/// returns its contents. Like ExplainErr, it resets the stored pair to CKAuthError and
		/// CKCodeOk.
		/// </summary>
		public string ExplainErr2(BelnoRex.CKExplainEnum nFunctionCode, int nErrorCode)
		{
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			StringBuilder sb = new StringBuilder("",10000);
			_ExplainErr2((int)nFunctionCode,nErrorCode,sb);
			_nLastErrorCode = (int)CKCodeErrorEnum.CKCodeOk;
			return sb.ToString();
		}

		/// <summary>
		/// The selector is passed as its integer value: 1, 2 or 3.
		/// </summary>
		public int Get1RestInfo(CKWhichEnum nWhich)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _Get1RestInfo((int)nWhich);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// nOptLevel is passed by reference, so the native side can write a level back into the
		/// caller's variable.
		/// </summary>
		public int GetAuthorization(ref int nOptLevel, int nDecrement)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _GetAuthorization(ref nOptLevel, nDecrement);
			_nLastErrorCode = return_val;
			return return_val;
		}
    
		public int GetAuthorization2(int nDecrement)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _GetAuthorization2(nDecrement);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// Starts from 0 rather than CKInternalUndef, but the native call always overwrites it; the
		/// level returned is also kept as the last error code.
		/// </summary>
		public int GetLevel(int nNumberOfOptions)
		{
			int ret_val = 0;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			ret_val = _GetLevel(nNumberOfOptions);
			_nLastErrorCode = ret_val;
			return ret_val;
		}

		/// <summary>
		/// The handle value itself is stored as the last error code.
		/// </summary>
		public int GetNetHandle()
		{
			int ret_val = 0;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			ret_val = _GetNetHandle();
			_nLastErrorCode = ret_val;
			return ret_val;
		}

		/// <summary>
		/// The copy count itself is stored as the last error code.
		/// </summary>
		public int GetNumCopies()
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _GetNumCopies();
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The user count itself is stored as the last error code.
		/// </summary>
		public int GetNumMultiUsers()
		{
			int ret_val = 0;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			ret_val = _GetNumMultiUsers();
			_nLastErrorCode = ret_val;
			return ret_val;
		}

		/// <summary>
		/// Both numbers are passed through unchecked and the native result is returned unchanged.
		/// </summary>
		public int GetOption(int nNumberOfOptions, int nOptionNumber)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _GetOption(nNumberOfOptions,nOptionNumber);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The four references are passed through for the native side to fill; only the return
		/// value is kept as the last error code.
		/// </summary>
		public int GetRestrictionInfo(ref int nAuthOpt, ref int nStartDate, ref int nNumberAllowed, ref int nNumberUsed)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _GetRestrictionInfo(ref nAuthOpt,ref nStartDate,ref nNumberAllowed,ref nNumberUsed);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// Offers a 1000-character buffer and copies its contents to strSiteCode even when the call
		/// fails. The code is recorded under CKSiteCodeError.
		/// </summary>
		public int GetSiteCode(ref string strSiteCode)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKSiteCodeError;
			StringBuilder sb = new StringBuilder("",1000);
			return_val = _GetSiteCode(sb);
			strSiteCode=sb.ToString();
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// CKCodeOk is stored and the native string is returned directly, so no result code from
		/// this call reaches the stored pair.
		/// </summary>
		public string GetSiteCode2()
		{
			_nLastFunctionCode = CKExplainEnum.CKSiteCodeError;
			_nLastErrorCode = (int)CKCodeErrorEnum.CKCodeOk;
			return _GetSiteCode2();
		}

		/// <summary>
		/// Same buffer pattern as GetSiteCode; the confirm code text goes to strConfirmCode and the
		/// code is recorded under CKKillLicenseError.
		/// </summary>
		public int KillLicense(ref string strConfirmCode)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKKillLicenseError;
			StringBuilder sb = new StringBuilder("",1000);
			return_val = _KillLicense(sb);
			strConfirmCode=sb.ToString();
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// Overload that returns the text. The native result code goes only into _nLastErrorCode,
		/// so callers read it with GetLastErrorCode or GetLastError.
		/// </summary>
		public string KillLicense()
		{
			_nLastFunctionCode = CKExplainEnum.CKKillLicenseError;
			StringBuilder sb = new StringBuilder("",1000);
			_nLastErrorCode = _KillLicense(sb);
			return sb.ToString();
		}

		/// <summary>
		/// The three ReadyToTry wrappers all record their result under CKReadyToTryError.
		/// </summary>
		public int ReadyToTry(int nOptLevel, int nDays)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKReadyToTryError;
			return_val = _ReadyToTry(nOptLevel,nDays);
			_nLastErrorCode = return_val;
			return return_val;
		}

		public int ReadyToTryDays(int nOptLevel, int nDays, int nVersion, int nCopies)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKReadyToTryError;
			return_val = _ReadyToTryDays(nOptLevel,nDays,nVersion,nCopies);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// nRuns travels in the second native parameter, the same position that carries nDays in
		/// ReadyToTryDays.
		/// </summary>
		public int ReadyToTryRuns(int nOptLevel, int nRuns, int nVersion, int nCopies)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKReadyToTryError;
			return_val = _ReadyToTryRuns(nOptLevel,nRuns,nVersion,nCopies);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The directory string is passed as is; the result is recorded under
		/// CKRegisterTransferError.
		/// </summary>
		public int RegisterTransfer(string strDirectory)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKRegisterTransferError;
			return_val = _RegisterTransfer(strDirectory);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The key string is passed as is; the result is recorded under CKSaveSiteKeyError.
		/// </summary>
		public int SaveSiteKey(string strSiteKey)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKSaveSiteKeyError;
			return_val = _SaveSiteKey(strSiteKey);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// Copies exactly 500 bytes from data into a co-task block, calls the native setter, then
		/// frees the block. data must have at least 500 elements or the read of data[i] throws
		/// IndexOutOfRangeException, and any elements past 500 are ignored. The result is recorded
		/// under CKElsaLinCOMInternal.
		/// </summary>
		public int SetCustomInfoBytes(byte [] data)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
			IntPtr buf = Marshal.AllocCoTaskMem(MAX_CUSTOMBYTELEN);
			for (int i = 0; i < MAX_CUSTOMBYTELEN; i++)
			{
				Marshal.WriteByte(buf,i,data[i]);
			}
			return_val = _SetCustomInfoBytes(buf);
			// Freed as soon as the call returns, so the pointer is valid only for the duration of
			// that native call.
			Marshal.FreeCoTaskMem(buf);
			_nLastErrorCode = return_val;
			return return_val;
		}

		public void SetNetHandle(int nNetHandle)
		{
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			_SetNetHandle(nNetHandle);
			_nLastErrorCode = (int)CKCodeErrorEnum.CKCodeOk;
		}

		/// <summary>
		/// The directory string is passed as is; the result is recorded under CKTransferInError.
		/// </summary>
		public int TransferIn(string strDirectory)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKTransferInError;
			return_val = _TransferIn(strDirectory);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The directory string is passed as is; the result is recorded under CKTransferOutError.
		/// </summary>
		public int TransferOut(string strDirectory)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKTransferOutError;
			return_val = _TransferOut(strDirectory);
			_nLastErrorCode = return_val;
			return return_val;
		}

		// Additional wrapper functions

		public string GetLastError()
		{
			// Both fields are read as arguments before ExplainErr2 resets them, so the first call
			// explains the last recorded pair. A second call in a row explains CKAuthError with
			// CKCodeOk instead.
			return ExplainErr2(_nLastFunctionCode,_nLastErrorCode);
		}

		public int CKChallenge32(int nRandom1, int nRandom2)
		{
			// Starts from 0, which the native call always overwrites; the result is recorded under
			// CKAuthError.
			int return_val = 0;
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			return_val = _CKChallenge32(nRandom1,nRandom2);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// The path string is passed as is; the result is recorded under CKAcquireError.
		/// </summary>
		public int AcquireLicense(string strDirectory)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKAcquireError;
			return_val = _AcquireLicense(strDirectory);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// Builds a 9652-byte buffer (127 × 76), lets the native side fill it and set nEntries,
		/// copies all 127 records into _recFloating, then frees the buffer. The count is copied
		/// into _nFloatingEntries whatever the return code says.
		/// </summary>
		public int FloatingLicenseTakeSnapshot(ref int nEntries)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKFloatSnapError;
			IntPtr buf = Marshal.AllocCoTaskMem(ABS_MAX_USERS*76);
			for (int i=0; i < ABS_MAX_USERS*76; i++)
				Marshal.WriteByte(buf,i,0);	// Must initialize this buffer!
			// The size is given in bytes, matching the allocation above.
			return_val = _FloatingLicenseSnapshot(ABS_MAX_USERS*76,ref nEntries,buf);
			_nFloatingEntries = nEntries;
			// All 127 slots are copied rather than only nEntries, so positions the native side
			// left untouched become zeroed records instead of keeping data from an earlier, longer
			// snapshot.
			for (int i=0; i < ABS_MAX_USERS; i++)
			{
				// Record i starts at i × 76: record 0 at 0, record 2 at 152, record 126 at 9576,
				// whose last byte is 9651, the final byte of the buffer.
				int displacement = i*76; // size of FLS_REC
				// Going through ToInt64 keeps the address arithmetic correct in a 64-bit process.
				IntPtr ptr = new IntPtr(buf.ToInt64() + displacement);
				FLS_REC rec = (FLS_REC)Marshal.PtrToStructure(ptr,typeof(FLS_REC));
				// Indexing an array of structs writes the stored element directly. The names go
				// through Get and Put, so each is decoded up to its first zero byte, re-encoded
				// and zero-filled after that point.
				_recFloating[i].id = rec.id;
				_recFloating[i].starttime = rec.starttime;
				_recFloating[i].status = rec.status;
				_recFloating[i].update = rec.update;
				_recFloating[i].PutUserName(rec.GetUserName());
				_recFloating[i].PutComputerName(rec.GetComputerName());
				_recFloating[i].PutSpare(rec.GetSpare());
			}
			Marshal.FreeCoTaskMem(buf);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// Copies snapshot slot nRecord into the caller's record, using the same field and Get/Put
		/// path, and returns CKFloatSnapOk (0). An index at or past the snapshot count returns
		/// CKInternalFloatRecordNumber (-1002) under CKElsaLinCOMInternal and leaves record
		/// untouched. Example: after a snapshot of 3 entries, index 2 succeeds and index 3 fails.
		/// </summary>
		public int FloatingLicenseGetRecord(int nRecord, ref FLS_REC record)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			// Note: Check against the number in the Snapshot and not
			// against nRecord
			if (nRecord < _nFloatingEntries)
			{
				_nLastFunctionCode = CKExplainEnum.CKFloatSnapError;
				return_val = (int)CKFloatSnapErrorEnum.CKFloatSnapOk;
				_nLastErrorCode = return_val;
				record.id = _recFloating[nRecord].id;
				record.starttime = _recFloating[nRecord].starttime;
				record.status = _recFloating[nRecord].status;
				record.update = _recFloating[nRecord].update;
				record.PutComputerName(_recFloating[nRecord].GetComputerName());
				record.PutSpare(_recFloating[nRecord].GetSpare());
				record.PutUserName(_recFloating[nRecord].GetUserName());
			}
			else
			{
				_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
				return_val = (int)CKInternalErrorEnum.CKInternalFloatRecordNumber;
				_nLastErrorCode = return_val;
			}
			return return_val;
		}

		public int GetLastErrorCode()
		{
			// Returns the raw stored value. After a count-returning call such as GetNumCopies,
			// that value is the count rather than an error.
			return _nLastErrorCode;
		}
    
		public int FloatingLicenseTakeSnapshot2()
		{
			// The count is discarded here; FloatingLicenseGetNumEntries returns it afterwards.
			int nEntries = 0;
			return FloatingLicenseTakeSnapshot(ref nEntries);
		}

		public int FloatingLicenseGetNumEntries()	// returns # of users
		{
			// Reports the count saved by the latest snapshot, or 0 if none has been taken.
			return _nFloatingEntries;
		}

		/// <summary>
		/// Writes the text for the integer time into a 1000-character buffer. The native return
		/// value is ignored and CKCodeOk is stored.
		/// </summary>
		public string CKTimeString(int cktime)
		{
			_nLastFunctionCode = CKExplainEnum.CKAuthError;
			StringBuilder sb = new StringBuilder("", 1000);
			_nLastErrorCode = (int)CKCodeErrorEnum.CKCodeOk;
			_CKTimeString(sb, cktime);
			return sb.ToString();
		}

		/// <summary>
		/// Fills three 1000-character buffers in one native call and caches their contents.
		/// GetDriveModel, GetDriveSerial and GetDriveFirmware only return these cached values, so
		/// this must be called first. The result is recorded under CKHardDriveError.
		/// </summary>
		public int GetDriveData()
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKHardDriveError;
			StringBuilder sb1 = new StringBuilder("", 1000);
			StringBuilder sb2 = new StringBuilder("", 1000);
			StringBuilder sb3 = new StringBuilder("", 1000);
			return_val = _GetDrivePermanentSerialData(sb1,sb2,sb3);
			_strDriveModel = sb1.ToString();
			_strDriveSerial = sb2.ToString();
			_strDriveFirmware = sb3.ToString();
			_nLastErrorCode = return_val;
			return return_val;
		}

		public string GetDriveModel()
		{
			return _strDriveModel;
		}

		public string GetDriveSerial()
		{
			return _strDriveSerial;
		}

		public string GetDriveFirmware()
		{
			return _strDriveFirmware;
		}

		/// <summary>
		/// Zeroes a 500-byte co-task block, lets the native side fill it, then copies all 500 bytes
		/// into data whatever the return code. data must already hold at least 500 elements,
		/// because its elements are overwritten and the reference is never reassigned.
		/// </summary>
		public int GetCustomInfoBytes(ref byte [] data)
		{
			int return_val = (int)CKInternalErrorEnum.CKInternalUndef;
			_nLastFunctionCode = CKExplainEnum.CKElsaLinCOMInternal;
			IntPtr buf = Marshal.AllocCoTaskMem(MAX_CUSTOMBYTELEN);
			for (int i = 0; i < MAX_CUSTOMBYTELEN; i++)
			{
				Marshal.WriteByte(buf,i,0);
			}
			return_val = _GetCustomInfoBytes(buf);
			for (int i = 0; i < MAX_CUSTOMBYTELEN; i++)
			{
				data[i]=Marshal.ReadByte(buf,i);
			}
			Marshal.FreeCoTaskMem(buf);
			_nLastErrorCode = return_val;
			return return_val;
		}

		/// <summary>
		/// Function codes stored in _nLastFunctionCode and passed to the native explainer.
		/// CKElsaLinCOMInternal (999) marks results produced by this wrapper itself rather than by
		/// a native call.
		/// </summary>
		public enum CKExplainEnum
		{
			CKAuthError = 1,
			CKSiteCodeError = 2,
			CKSaveSiteKeyError = 3,
			CKRegisterTransferError = 4,
			CKTransferOutError = 5,
			CKTransferInError = 6,
			CKDirectTransferError = 7,
			CKInitializeError = 8,
			CKReadyToTryError = 9,
			CKKillLicenseError = 10,
			CKAcquireError = 11,
			CKHardDriveError = 12,
			CKFloatSnapError = 13,
			CKElsaLinCOMInternal = 999
		};

		/// <summary>
		/// General result codes run from -100 to -112.
		/// </summary>
		public enum CKGeneralErrorEnum
		{
			CKGeneralFileInfoFail = -100, /* fileinfo.* is in some way corrupt */
			CKGeneralNetworkDisconnected = -101, /* no network cable, or software problem */
			CKGeneralNetworkNoCKServe = -102, /* CKSERVE.EXE isn't running on server */
			CKGeneralNetworkBadReply = -103, /* Network replies aren't matching expected content */
			CKGeneralInitNotSucceeded = -104,
			CKGeneralThunkFailure = -105,
			CKGeneralBadThunk = -106,
			CKGeneralNoMemory = -107,
			CKGeneralOldThunk = -108,
			CKGeneralThunkBlocked = -109,
			CKGeneralNetworkBadCrc = -110,
			CKGeneralInitNotCalled = -111,
			CKGeneralEasyLicNotAllowed = -112
		};

		/// <summary>
		/// Codes 0 to -22; 0 is the only non-negative value.
		/// </summary>
		public enum CKAuthErrorEnum
		{
			CKAuthOk = 0,
			CKAuthInitFail = -1,
			CKAuthDisallowFloppy = -2,
			CKAuthBadPath = -3,
			CKAuthNotPresent = -4,
			CKAuthDifferent = -5,
			CKAuthBadMasterKey = -6,
			CKAuthSiteKeyCRC = -7,
			CKAuthTimeTooEarly = -8,
			CKAuthTimeSetBack = -9,
			CKAuthTimeRunOut = -10,
			CKAuthRunsRestricted = -11,
			CKAuthNotEnoughRuns = -12,
			CKAuthMissingRstFile = -13,
			CKAuthRstBadCRC = -14,
			CKAuthRstBadLocation = -15,
			CKAuthEntryCheckFail = -16,
			CKAuthNetTableFileFail = -17,
			CKAuthNetMaxExceeded = -18,	/* too many users at once */
			CKAuthNetworkNotAllowed = -19,
			CKAuthRstFileWriteProtect = -20,
			CKAuthTimeClockTampering = -21,
			CKAuthKeyBadLocation = -22
		};

		public enum CKRestrictionTypeEnum
		{
			CKRestrictionTypeNone = 0,
			CKRestrictionTypeTime = 1,
			CKRestrictionTypeRuns = 2
		};

		public enum CKHardErrorEnum
		{
			CKHardOk = 0,
			CKHardMultipleScsi = -1,
			CKHardFailure = -2,
			CKHardBlankSerial = -3,
			CKHardNullSerial = -4,
			CKHardRepeatingSerial = -5,
			CKHardNonStandardSerial = -6,
			CKHardDriveNotSupported = -7,
			CKHardCallFailure = -8,
			CKHardRemovableDrive = -9,
			CKHardVxdError = -10,
			CKHardNoAspi = -11,
			CKHardScsiDrive = -12,
			CKHardUnsupportedOs = -13,
			CKHardKmdNotLoaded = -14,
			CKHardRing0Modified = -15,
			CKHard16BitWin9xNotSupported = -16,
			CKHardCodeStubbedOut = -17,
			CKHardOutdatedNtDriver = -18,
			CKHardUnknown = -19
		};

		public enum CKInitErrorEnum
		{
			CKInitOk = 0,
			CKInitFileNotFound = -1,
			CKInitMasterKeyCRCFail = -2,
			CKInitBadProductName = -3,
			CKInitKeyfileCreationFail = -4,
			CKInitNetworkNotPurchased = -5,
			CKInitNTNotPurchased = -6,			// license doesn't include NT support
			CKInitNT32BitNotPurchased = -7,
			CKInitWin95NotPurchased = -8,		// license doesn't include Win95 support
			CKInitWin32SNotPurchased = -9,		// license doesn't include Win32s support
			CKInitMultipleCallToInit = -10,
			CKInitThunkLibNotFound = -11,
			CKInitThunk32Corrupt = -12,
			CKInitThunk16Corrupt = -13,
			CKInit32Corrupt = -14,
			CKInitThunk32Version = -15,			// "32-bit portion of thunk layer is wrong version"
			CKInitThunk16Version = -16,			// "16-bit portion of thunk layer is wrong version"
			CKInitThunk32Tampered = -17,
			CKInitThunk16Tampered = -18,
			CKInitThunk32Unknown = -19,			// "32-bit portion of thunk layer is not recognized"
			CKInitThunk16Unknown = -20,			// "16-bit portion of thunk layer is not recognized"
			CKInitPreV6MasterKey = -21,
		};

		public enum CKInCustomByteErrorEnum
		{
			CKInCustomByteOk = 0,
			CKInCustomByteStorageFull = -1,
		};

		public enum CKInErrorEnum
		{
			CKInOk = 0,
			CKInThisAlreadyAuthorized = -1,
			CKInHardDiskRegFileNotFound = -2,
			CKInHardDiskRegFileCRCFail = -3,
			CKInRegFileNotFound = -4,
			CKInRegFileCRCFail = -5,
			CKInHardDiskRegFileMoved = -6,
			CKInRegFilesDontMatch = -7,
			CKInSourceHasNoLicense = -8,
			CKInSiteKeyFileNotFound = -9,
			CKInDifferentSiteKey = -10,
			CKInCouldNotWriteSiteKeyFile = -11,
			CKInRstKeyFileNotFound = -12,
			CKInDifferentRstFile = -13,
			CKInCouldNotWriteRstKeyFile = -14
		};

		public enum CKOutErrorEnum
		{
			CKOutOk = 0,
			CKOutThisNotAuthorized = -1,
			CKOutRegFileNotFound = -2,
			CKOutRegFileCRCFail = -3,
			CKOutDifferentApplication = -4,
			CKOutTargetAlreadyHasLicense = -5,
			CKOutSiteKeyFileNotFound = -6,
			CKOutCouldNotWriteSiteKeyFile = -7,
			CKOutRstKeyFileNotFound = -8,
			CKOutCouldNotWriteRstKeyFile = -9,
			CKOutCouldNotWriteRegKeyFile = -10,
			CKOutSourceWriteProtected = -11
		};

		public enum CKDirectErrorEnum
		{
			CKDirectOk = 0,
			CKDirectThisNotAuthorized = -1,
			CKDirectTargetAppNotFound = -2,
			CKDirectFloppyNotAllowed = -3,
			CKDirectSiteKeyFileNotFound = -4,
			CKDirectRstKeyFileNotFound = -5,
			CKDirectCouldNotWriteSiteKeyFile = -6,
			CKDirectSourceWriteProtected = -7,
			CKDirectSourceSameAsTarget = -8,
			CKDirectTargetHasLicense = -9
		};

		public enum CKAcquireErrorEnum
		{
			CKAcquireOk = 0,
			CKAcquireSourceNotAuthorized = -1,
			CKAcquireTargetAppNotFound = -2,
			CKAcquireFloppyNotAllowed = -3,
			CKAcquireSiteKeyFileNotFound = -4,
			CKAcquireRstKeyFileNotFound = -5,
			CKAcquireCouldNotWriteSiteKeyFile = -6,
			CKAcquireTargetWriteProtected = -7,
			CKAcquireSourceSameAsTarget = -8,
			CKAcquireThisIsAuthorized = -9,
			CKAcquireLicenseSourceNotFound = -10,
			CKAcquireCouldNotInitializeSource = -11
		};

		public enum CKGet1ErrorEnum
		{
			CKGet1Ok = 0,
			CKGet1OutOfRange = -1,
		};

		/// <summary>
		/// Selector passed to Get1RestInfo as its integer value.
		/// </summary>
		public enum CKWhichEnum
		{
			CKWhichLicenseType = 1,
			CKWhichNumAllowed = 2,
			CKWhichNumUsed = 3
		};

		public enum CKTryErrorEnum
		{
			CKTryOk = 0,
			CKTryCouldNotGetSiteCode = -1,
			CKTryCouldNotGetSiteKey = -2,
			CKTryCouldNotSaveSiteKey = -3,
			CKTryReserved4 = -4,
			CKTryBadDOS = -5,
			CKTryBadTrueName = -6,
			CKTryNoRedirect = -7,
			CKTryNoDPB = -8,
			CKTryNoMem = -9,
			CKTryCantGetCluster = -10,
			CKTryBadStat = -11,
			CKTryNoRoom = -12,
			CKTryBadSectorRead = -13,
			CKTryBadSectorWrite = -14,
			CKTryFileSearch = -15,
			CKTryFileAccess = -16,
			CKTryFileNotFound = -17,
			CKTryFileOpen = -18,
			CKTryDoneThis = -19,
			CKTryNoSig = -20,
			CKTryNoListFile = -21,
			CKTryCantFindDrive = -22,
			CKTryNoGoodPuts = -23,
			CKTryNoRealDrive = -24,
			CKTry32BitFileAccess = -25,
			CKTryCloseAllFiles = -26,
			CKTryMaxRTTReqExceeded = -27
		};

		public enum CKOptionErrorEnum
		{
			CKOptionOn = 1,
			CKOptionOff = 0,
			CKOptionUnauthorized = -1
		};

		public enum CKCopiesErrorEnum
		{
			CKCopiesOk = 0,
			CKCopiesElsaLinNotInitialized = -1
		};

		/// <summary>
		/// CKCodeOk (0) is what wrappers store after native calls that return nothing.
		/// </summary>
		public enum CKCodeErrorEnum
		{
			CKCodeOk = 0,
			CKCodeElsaLinNotInit = -1,
			CKCodeEntryFileOpenFail = -2
		};

		public enum CKKeyErrorEnum
		{
			CKKeyOk = 0,
			CKKeyEntryCheckFail = -1,
			CKKeyEntryCRCFail = -2,
			CKKeyFileWriteFail = -3,
			CKKeyNoLicenseToAddTo = -4,
			CKKeyWrongAddOnType = -5
		};

		public enum CKRegisterErrorEnum
		{
			CKRegisterOk = 0,
			CKRegisterThisAlreadyAuthorized = -1,
			CKRegisterCouldNotOpenTargetRegFile = -2,
			CKRegisterTargetAlreadyRegistered = -3,
			CKRegisterSourceAlreadyRegistered = -4,
			CKRegisterCannotOpenRegFile = -5,
			CKRegisterCannotWriteRegFile = -6
		};

		public enum CKRestrictionErrorEnum
		{
			CKRestrictionOk = 0,
			CKRestrictionInvalid = -1
		};

		public enum CKKillErrorEnum
		{
			CKKillOk = 0,
			CKKillElsaLinNotInitialized = -1,
			CKKillElsaLinNotAuthorized = -2,
			CKKillLicenseWriteProtected = -3
		};

		public enum CKCustomBytesErrorEnum
		{
			CKCustomBytesOk = 0,
			CKCustomBytesCannotFind = -1,
			CKCustomBytesCannotOpen = -2,
			CKCustomBytesCrcError = -3,
			CKCustomBytesMoved = -4,
			CKCustomBytesCorrupted = -5,
		};

		/// <summary>
		/// Besides coming back from the native snapshot, CKFloatSnapOk is returned by
		/// FloatingLicenseGetRecord itself on a valid index.
		/// </summary>
		public enum CKFloatSnapErrorEnum
		{
			CKFloatSnapOk = 0,

			CKFloatSnapNoNetworkLicense = -1,
			CKFloatSnapNetworkTableNotFound = -2,
			CKFloatSnapCouldNotOpenUserTableFile = -3,
			CKFloatSnapBufferTooSmall = -4,
		};

		/// <summary>
		/// Wrapper-only codes counting down from -1000: CKInternalOk -1000, CKInternalNullPointer
		/// -1001, CKInternalFloatRecordNumber -1002, CKInternalUndef -1003, CKInternalMax -1004.
		/// All of them lie below every value in the other result enums here, the lowest of which is
		/// -112.
		/// </summary>
		public enum CKInternalErrorEnum
		{
			CKInternalOk = -1000,
			CKInternalNullPointer = (CKInternalOk - 1),
			CKInternalFloatRecordNumber = (CKInternalNullPointer - 1),
			CKInternalUndef = (CKInternalFloatRecordNumber - 1),
			CKInternalMax = (CKInternalUndef - 1),
		};

		/// <summary>
		/// Both members take their value from the constants at the top of the class, so each equals
		/// 15.
		/// </summary>
		public enum CKMaxLengthEnum
		{
			CKMaxLenComputerName = MAXCOMPUTERNAMELEN,
			CKMaxLenUserName = MAXUSERNAMELEN,
		};
	}
}
