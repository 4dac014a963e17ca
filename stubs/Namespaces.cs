// Namespaces that the game's files only name in `using` lines (DOTween, Master Audio, WellFired, Spine examples, Unity's
// networking and UI); nothing in them is used.
namespace DG.Tweening { }
namespace DarkTonic.MasterAudio { }
namespace WellFired.Shared { }
namespace Karma.Spine.Unity.Examples { }
namespace UnityEngine.Networking { }
namespace UnityEngine.UI { }
namespace Spine.Unity { }
