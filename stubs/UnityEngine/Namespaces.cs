// Stand-in for the Unity engine, not Unity itself: the uGUI and social-platform namespaces that the
// game's scripts import but take nothing from.
namespace UnityEngine.UI { }
namespace UnityEngine.SocialPlatforms { }
