/*
 * Checks BelnoRex against a session on the test assembly's own file, opened with the keys "master"
 * and "user" and carrying no licence. xUnit builds a fresh instance for each test and calls
 * Dispose after it, so every test ends its session and the next Init starts clean. Most tests open
 * a session first. Those that don't check either the refusal without a session or members that
 * need none. Assertions pin the refusal codes, how output arguments are reset, and the "Error N in
 * function M" text of GetLastError.
 */
using System;
using System.IO;
using ElsaLin;
using Xunit;

namespace ElsaLin.Tests
{
	// The licence engine keeps one session a process: all tests stay in this one class, so none
	// run in parallel, and each ends its own session.
	public class BelnoRexTests : IDisposable
	{
		readonly BelnoRex _elsaLin = new BelnoRex();
		/// <summary>
		/// An existing file with no licence in it. The test at the site code uses the library's own
		/// assembly to get a second, different file.
		/// </summary>
		readonly string _strFile = typeof(BelnoRexTests).Assembly.Location;

		public void Dispose()
		{
			_elsaLin.EndElsaLin();
		}

		/// <summary>
		/// Asserts success instead of returning the code, so calling it twice without EndElsaLin
		/// fails the test with CKInitMultipleCallToInit.
		/// </summary>
		void Init()
		{
			Assert.Equal((int)BelnoRex.CKInitErrorEnum.CKInitOk, _elsaLin.InitElsaLin(_strFile, "master", "user", 0, 0));
		}

		[Fact]
		public void SessionStartsEndsAndStartsAgain()
		{
			Init();
			Assert.True(_elsaLin.ElsaLinVersion() > 0);
			_elsaLin.EndElsaLin();
			// Succeeds only because EndElsaLin above released the session for reuse by the same
			// instance.
			Init();
		}

		[Fact]
		public void InitRefusesNullArgumentSecondCallAndMissingFile()
		{
			// The two failing calls open no session, which is why the Init after them can still
			// succeed; only then does a further InitElsaLin report multiple calls.
			Assert.Equal((int)BelnoRex.CKInternalErrorEnum.CKInternalNullPointer, _elsaLin.InitElsaLin(_strFile, null, "user", 0, 0));
			Assert.Equal("Error -1001 in function 999", _elsaLin.GetLastError());
			Assert.Equal((int)BelnoRex.CKInitErrorEnum.CKInitFileNotFound, _elsaLin.InitElsaLin(_strFile + ".missing", "master", "user", 0, 0));
			Init();
			Assert.Equal((int)BelnoRex.CKInitErrorEnum.CKInitMultipleCallToInit, _elsaLin.InitElsaLin(_strFile, "master", "user", 0, 0));
		}

		[Fact]
		public void CallsBeforeInitAreRefused()
		{
			// Preset to 7 to show that without a session the ref argument is left untouched,
			// unlike a session without a licence, where it becomes 0.
			int nLevel = 7;
			Assert.Equal((int)BelnoRex.CKGeneralErrorEnum.CKGeneralInitNotCalled, _elsaLin.GetAuthorization(ref nLevel, 0));
			Assert.Equal(7, nLevel);
			Assert.Equal("Error -111 in function 1", _elsaLin.GetLastError());
		}

		[Fact]
		public void LicenceIsNotPresent()
		{
			Init();
			int nLevel = 7;
			Assert.Equal((int)BelnoRex.CKAuthErrorEnum.CKAuthNotPresent, _elsaLin.GetAuthorization(ref nLevel, 1));
			Assert.Equal(0, nLevel);
			Assert.Equal((int)BelnoRex.CKAuthErrorEnum.CKAuthNotPresent, _elsaLin.GetAuthorization2(1));
			// Level, option and challenge queries all report absence as codes, while the copy and
			// user counts report it as plain 0.
			Assert.Equal((int)BelnoRex.CKAuthErrorEnum.CKAuthNotPresent, _elsaLin.GetLevel(4));
			Assert.Equal((int)BelnoRex.CKOptionErrorEnum.CKOptionUnauthorized, _elsaLin.GetOption(4, 1));
			Assert.Equal(0, _elsaLin.GetNumCopies());
			Assert.Equal(0, _elsaLin.GetNumMultiUsers());
			Assert.Equal((int)BelnoRex.CKAuthErrorEnum.CKAuthNotPresent, _elsaLin.CKChallenge(1, 2));
			Assert.Equal((int)BelnoRex.CKAuthErrorEnum.CKAuthNotPresent, _elsaLin.CKChallenge32(1, 2));
		}

		[Fact]
		public void RestrictionsAreNone()
		{
			Init();
			// All four outputs are preset to 5 so the test can see each one cleared to 0 when the
			// result is CKRestrictionInvalid.
			int nAuthOpt = 5, nStartDate = 5, nAllowed = 5, nUsed = 5;
			Assert.Equal((int)BelnoRex.CKRestrictionErrorEnum.CKRestrictionInvalid, _elsaLin.GetRestrictionInfo(ref nAuthOpt, ref nStartDate, ref nAllowed, ref nUsed));
			Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { nAuthOpt, nStartDate, nAllowed, nUsed });
			Assert.Equal(0, _elsaLin.Get1RestInfo(BelnoRex.CKWhichEnum.CKWhichNumUsed));
			// Get1RestInfo returns the value itself (0 here) for a valid selector; casting 4 to
			// the enum yields the out-of-range code instead.
			Assert.Equal((int)BelnoRex.CKGet1ErrorEnum.CKGet1OutOfRange, _elsaLin.Get1RestInfo((BelnoRex.CKWhichEnum)4));
		}

		[Fact]
		public void SiteCodeIsStableForOneFileAndSiteKeyIsRefused()
		{
			Init();
			string strSiteCode = "";
			Assert.Equal((int)BelnoRex.CKCodeErrorEnum.CKCodeOk, _elsaLin.GetSiteCode(ref strSiteCode));
			// Eight uppercase hex digits, and the string form GetSiteCode2 gives the same text.
			Assert.Matches("^[0-9A-F]{8}$", strSiteCode);
			Assert.Equal(strSiteCode, _elsaLin.GetSiteCode2());
			Assert.Equal((int)BelnoRex.CKKeyErrorEnum.CKKeyEntryCheckFail, _elsaLin.SaveSiteKey("1234-5678"));
			_elsaLin.EndElsaLin();
			Assert.Equal((int)BelnoRex.CKInitErrorEnum.CKInitOk, _elsaLin.InitElsaLin(typeof(BelnoRex).Assembly.Location, "master", "user", 0, 0));
			// A session on another file gives another code, so the site code depends on the file
			// passed to InitElsaLin.
			Assert.NotEqual(strSiteCode, _elsaLin.GetSiteCode2());
		}

		[Fact]
		public void TrialIsNotStarted()
		{
			Init();
			Assert.Equal((int)BelnoRex.CKTryErrorEnum.CKTryCouldNotGetSiteKey, _elsaLin.ReadyToTry(1, 30));
			Assert.Equal((int)BelnoRex.CKTryErrorEnum.CKTryCouldNotGetSiteKey, _elsaLin.ReadyToTryDays(1, 30, 1, 1));
			Assert.Equal((int)BelnoRex.CKTryErrorEnum.CKTryCouldNotGetSiteKey, _elsaLin.ReadyToTryRuns(1, 10, 1, 1));
		}

		[Fact]
		public void LicenceIsNotMoved()
		{
			Init();
			string strDirectory = Path.GetTempPath();
			// Each transfer call gets the system temp directory and refuses with its own enum's
			// code.
			Assert.Equal((int)BelnoRex.CKRegisterErrorEnum.CKRegisterCouldNotOpenTargetRegFile, _elsaLin.RegisterTransfer(strDirectory));
			Assert.Equal((int)BelnoRex.CKOutErrorEnum.CKOutThisNotAuthorized, _elsaLin.TransferOut(strDirectory));
			Assert.Equal((int)BelnoRex.CKInErrorEnum.CKInSourceHasNoLicense, _elsaLin.TransferIn(strDirectory));
			Assert.Equal((int)BelnoRex.CKDirectErrorEnum.CKDirectThisNotAuthorized, _elsaLin.DirectTransfer(strDirectory));
			Assert.Equal((int)BelnoRex.CKAcquireErrorEnum.CKAcquireSourceNotAuthorized, _elsaLin.AcquireLicense(strDirectory));
		}

		[Fact]
		public void KillLicenseIsRefusedInBothForms()
		{
			Init();
			string strConfirmCode = "x";
			// The ref form clears "x" to "" and returns the code. The string form returns "" and
			// leaves the code for GetLastErrorCode.
			Assert.Equal((int)BelnoRex.CKKillErrorEnum.CKKillElsaLinNotAuthorized, _elsaLin.KillLicense(ref strConfirmCode));
			Assert.Equal("", strConfirmCode);
			Assert.Equal("", _elsaLin.KillLicense());
			Assert.Equal((int)BelnoRex.CKKillErrorEnum.CKKillElsaLinNotAuthorized, _elsaLin.GetLastErrorCode());
		}

		[Fact]
		public void ErrorsAreExplained()
		{
			Init();
			int nLevel = 0;
			// The result is discarded on purpose; GetLastErrorCode and GetLastError then report it
			// as code -4 of function 1.
			_elsaLin.GetAuthorization(ref nLevel, 0);
			Assert.Equal((int)BelnoRex.CKAuthErrorEnum.CKAuthNotPresent, _elsaLin.GetLastErrorCode());
			Assert.Equal("Error -4 in function 1", _elsaLin.GetLastError());
			// Both explain forms format any given pair the same way; the CKDirectTransferError
			// selector maps to function 7.
			Assert.Equal("Error -2 in function 7", _elsaLin.ExplainErr(BelnoRex.CKExplainEnum.CKDirectTransferError, -2));
			Assert.Equal("Error -2 in function 7", _elsaLin.ExplainErr2(BelnoRex.CKExplainEnum.CKDirectTransferError, -2));
		}

		[Fact]
		public void CustomInfoBytesAreKeptUntilTheSessionEnds()
		{
			Init();
			byte [] data = new byte[500];
			Assert.Equal((int)BelnoRex.CKCustomBytesErrorEnum.CKCustomBytesCannotFind, _elsaLin.GetCustomInfoBytes(ref data));
			byte [] written = new byte[500];
			for (int i = 0; i < written.Length; i++)
				written[i] = (byte)(i * 7);
			Assert.Equal((int)BelnoRex.CKInCustomByteErrorEnum.CKInCustomByteOk, _elsaLin.SetCustomInfoBytes(written));
			Assert.Equal((int)BelnoRex.CKCustomBytesErrorEnum.CKCustomBytesOk, _elsaLin.GetCustomInfoBytes(ref data));
			Assert.Equal(written, data);
			_elsaLin.EndElsaLin();
			Init();
			// The bytes set earlier are gone after EndElsaLin and a new Init, so they live only as
			// long as the session.
			Assert.Equal((int)BelnoRex.CKCustomBytesErrorEnum.CKCustomBytesCannotFind, _elsaLin.GetCustomInfoBytes(ref data));
		}

		[Fact]
		public void FloatingLicenseHasNoUsers()
		{
			Init();
			// Preset to 5 to show it is cleared to 0; with no entries, even record 0 is refused
			// with the internal record-number code.
			int nEntries = 5;
			Assert.Equal((int)BelnoRex.CKFloatSnapErrorEnum.CKFloatSnapNoNetworkLicense, _elsaLin.FloatingLicenseTakeSnapshot(ref nEntries));
			Assert.Equal(0, nEntries);
			Assert.Equal((int)BelnoRex.CKFloatSnapErrorEnum.CKFloatSnapNoNetworkLicense, _elsaLin.FloatingLicenseTakeSnapshot2());
			Assert.Equal(0, _elsaLin.FloatingLicenseGetNumEntries());
			BelnoRex.FLS_REC record = new BelnoRex.FLS_REC();
			Assert.Equal((int)BelnoRex.CKInternalErrorEnum.CKInternalFloatRecordNumber, _elsaLin.FloatingLicenseGetRecord(0, ref record));
		}

		[Fact]
		public void FloatingRecordNamesAreCutAtTheirLength()
		{
			BelnoRex.FLS_REC record = new BelnoRex.FLS_REC();
			record.PutUserName("ääääääääää");
			record.PutComputerName("workstation-0123456789");
			record.PutSpare(new string('s', 40));
			// Each field keeps a fixed maximum: ten "ä" come back as eight, 22 computer-name
			// characters as the first 16, and 40 spare characters as 32.
			Assert.Equal("ääääääää", record.GetUserName());
			Assert.Equal("workstation-0123", record.GetComputerName());
			Assert.Equal(new string('s', 32), record.GetSpare());
		}

		[Fact]
		public void NetHandleIsShared()
		{
			// No session is opened: the handle is set and read back without one.
			_elsaLin.SetNetHandle(42);
			Assert.Equal(42, _elsaLin.GetNetHandle());
		}

		[Fact]
		public void TimeStringShowsUtcTime()
		{
			// The expected text is UTC, so the assertion does not depend on the machine's time
			// zone.
			Assert.Equal("2001-09-09 01:46:40", _elsaLin.CKTimeString(1000000000));
		}

		[Fact]
		public void DriveDataIsRead()
		{
			// Runs without a session; the firmware string is expected to equal the ElsaLinVersion
			// number as text.
			Assert.Equal((int)BelnoRex.CKHardErrorEnum.CKHardOk, _elsaLin.GetDriveData());
			Assert.NotEqual("", _elsaLin.GetDriveModel());
			Assert.NotEqual("", _elsaLin.GetDriveSerial());
			Assert.Equal(_elsaLin.ElsaLinVersion().ToString(), _elsaLin.GetDriveFirmware());
		}
	}
}
