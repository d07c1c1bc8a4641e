/*
 * Runs the SDK from the command line the way a desktop host would. It reads six required arguments
 * and starts RENSATRAComClass with the soft id, key, OEM key and trial length. It then prints the
 * OEM values named by any extra arguments, along with the ads, announcements and spread flag
 * loaded at start. Finally it logs in, prints the result and user fields, and on success stays
 * alive past the trial so the LoginOut event can print before End.
 */
using System;
using System.Threading;
using PrinoVio;
using PrinoVio.APISdk.EnumData;
using PrinoVio.Service;

namespace Example
{
    /// <summary>
    /// Does a desktop host's part: creates RENSATRAComClass, starts it, shows the OEM settings,
    /// ads and announcements, logs a user in and waits for the trial to end.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // With fewer than six positional arguments, it prints usage and exits with code 2
            // before the SDK is created.
            if (args.Length < 6)
            {
                Console.Error.WriteLine("usage: Example.exe SOFTID SOFTKEY OEMVERSIONKEY TESTSECONDS USERNAME PASSWORD [OEMNAME ...]");
                return 2;
            }
            int softId = int.Parse(args[0]);
            string softKey = args[1];
            string oemVersionKey = args[2];
            // int.Parse throws on a non-numeric soft id or trial length instead of printing usage.
            int testSeconds = int.Parse(args[3]);

            RENSATRAComClass sdk = new RENSATRAComClass();
            // The handler is attached before Init_VB and Login, so a LoginOut raised during the
            // later wait reaches the console.
            sdk.LoginOut += cause => Console.WriteLine("LoginOut: {0}", cause);
            sdk.Init_VB("", softId, softKey, oemVersionKey, testSeconds);

            // Arguments from index 6 on are OEM keys; a key with no value prints "(none)" because
            // GetOEM's null is replaced.
            for (int i = 6; i < args.Length; i++)
            {
                Console.WriteLine("OEM {0} = {1}", args[i], sdk.GetOEM(args[i]) ?? "(none)");
            }
            foreach (AdInfo ad in sdk.AdInfoList)
            {
                Console.WriteLine("Ad: {0} -> {1} (location {2})", ad.Title, ad.Url, ad.AdLocation);
            }
            foreach (AnnounceItem item in sdk.Announce_Pop)
            {
                Console.WriteLine("Pop announcement: {0} {1}", item.Context, item.Url);
            }
            foreach (AnnounceItem item in sdk.Announces_NoPop)
            {
                Console.WriteLine("Announcement: {0} {1}", item.Context, item.Url);
            }
            Console.WriteLine("EnableWeixinYXDXSpread: {0}", sdk.EnableWeixinYXDXSpread);

            // Login reuses the soft id and OEM key given to Init_VB; only the user name and
            // password are new.
            Enum_ExcuteCode code = sdk.Login(args[4], args[5], softId, oemVersionKey);
            Console.WriteLine("Login: {0} ({1})", code, ExcuteCodeTips.GetExcuteTips(code));
            Console.WriteLine("UserName: {0}", sdk.UserName);
            Console.WriteLine("UserType: {0}", sdk.UserType);
            Console.WriteLine("ExpTime: {0}", sdk.ExpTime);
            Console.WriteLine("PreSaleLinkInfo: {0}", sdk.PreSaleLinkInfo);

            if (code == Enum_ExcuteCode.Success)
            {
                Console.WriteLine("Waiting {0} seconds for LoginOut events...", testSeconds + 2);
                // Sleeps two seconds past the trial length so the trial-end LoginOut has time to
                // print before End; for example, testSeconds 5 sleeps 7000 ms.
                Thread.Sleep((testSeconds + 2) * 1000);
            }
            sdk.End();
            return 0;
        }
    }
}
