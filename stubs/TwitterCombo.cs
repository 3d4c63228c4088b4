// Stand-in for the social sign-in plug-in (not rebuilt): the login dialog is the player signing in,
// and a post is printed instead of sent.
using System;

public static class TwitterCombo
{
    static bool _loggedIn;

    public static void init(string consumerKey, string consumerSecret) { Console.WriteLine("[twitter] ready"); }
    public static bool isLoggedIn() { return _loggedIn; }

    public static void showLoginDialog()
    {
        Console.WriteLine("[twitter] sign-in dialog");
        _loggedIn = true;
    }

    public static void postStatusUpdate(string status) { Console.WriteLine("[twitter] posted: " + status); }
    public static void postStatusUpdate(string status, string pathToImage) { Console.WriteLine("[twitter] posted: " + status + " with image " + pathToImage); }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj) { Console.WriteLine("[twitter] " + obj); }
    }
}
