using UnityEngine;

/// <summary>
/// Lets other systems ask about the tutorial guide without depending on its concrete class.
/// </summary>
public interface IGuideManager
{
    bool isGuideItemNull();

    bool isGuideArrowPlaying();

    void checkGuidItems();
}
