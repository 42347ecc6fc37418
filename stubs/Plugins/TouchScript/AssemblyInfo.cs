// Replacement for TouchScript's hook to the touch device: there is no touch device here, so the start and the tests send gestures through the gestures' internal Send methods.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Start")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
