// Stand-in for the Metaps offer wall SDK for Android: nothing is shown or paid; Initialize finishes at
// once, LaunchOfferWall records the opening, and only ReportPoints (a test's own call) reports points.
using System.Collections.Generic;

public static class MetapsPluginAndroid
{
    public class Offer
    {
        public string AppName;
    }

    public delegate void RetrievePoints(int points, Offer offer);
    public delegate void FinalizeOfferOnError(Offer offer);

    public static event RetrievePoints retrievePoints;
    public static event FinalizeOfferOnError finalizeOfferOnError;

    static bool initialized;
    public static readonly List<string> WallsOpened = new List<string>();

    public static int SdkModeProduction() { return 0; }

    public static void Initialize(string applicationId, bool debug, int sdkMode) { initialized = true; }

    public static bool IsInitializationFinished() { return initialized; }

    public static void LaunchOfferWall(string endUserId, string scenario) { WallsOpened.Add(endUserId + "/" + scenario); }

    public static void ReportPoints(int points, string appName)
    {
        if (retrievePoints != null) retrievePoints(points, new Offer { AppName = appName });
    }

    /// <summary>A new start of the program: the SDK is not initialised yet.</summary>
    public static void Reset() { initialized = false; WallsOpened.Clear(); }
}
