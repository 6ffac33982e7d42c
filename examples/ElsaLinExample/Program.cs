/*
 * Runs a command-line licence check: it opens one ElsaLin session on the given file with the
 * master and user keys, prints the library version and asks for authorization, printing the last
 * error and the site code when refused. An optional fourth argument is passed to SaveSiteKey. Exit
 * code 2 means bad usage, 1 means failed init or refusal, 0 means authorized.
 */
using System;
using ElsaLin;

namespace ElsaLinExample
{
	// The start-up licence check of an application protected by ElsaLin.
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("usage: ElsaLinExample <file> <master key> <user key> [site key]");
				return 2;
			}
			BelnoRex elsaLin = new BelnoRex();
			if (elsaLin.InitElsaLin(args[0], args[1], args[2], 0, 0) != (int)BelnoRex.CKInitErrorEnum.CKInitOk)
			{
				Console.WriteLine("InitElsaLin failed: " + elsaLin.GetLastError());
				return 1;
			}
			Console.WriteLine("ElsaLin version: " + elsaLin.ElsaLinVersion());
			int nLevel = 0;
			bool bAuthorized = elsaLin.GetAuthorization(ref nLevel, 1) == (int)BelnoRex.CKAuthErrorEnum.CKAuthOk;
			if (bAuthorized)
			{
				Console.WriteLine("Authorized at level " + nLevel);
			}
			else
			{
				Console.WriteLine("Not authorized: " + elsaLin.GetLastError());
				Console.WriteLine("Site code: " + elsaLin.GetSiteCode2());
			}
			// The exit code reflects the authorization taken before this save, so a key saved in
			// this run does not turn a refusal into 0.
			if (args.Length > 3)
			{
				int nResult = elsaLin.SaveSiteKey(args[3]);
				Console.WriteLine("SaveSiteKey returned " + nResult + ": " + elsaLin.GetLastError());
			}
			elsaLin.EndElsaLin();
			return bAuthorized ? 0 : 1;
		}
	}
}
