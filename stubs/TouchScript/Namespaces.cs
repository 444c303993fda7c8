// Stand-in for TouchScript: only the namespaces that button_autoconnect.cs and DependencyButton.cs name in using lines.
namespace TouchScript { }
namespace TouchScript.Actions { }
namespace TouchScript.Behaviors { }
namespace TouchScript.Layers { }
namespace TouchScript.Gestures { }
namespace TouchScript.Pointers { }
namespace TouchScript.Hit { }
