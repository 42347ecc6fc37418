// Stand-in for the Unity engine: the plug-in replacements and the start reach the engine's internals, as the real plug-ins reach the engine's native side.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Start")]
