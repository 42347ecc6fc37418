using UnityEngine;
using System.Collections;

/// <summary>
/// Loading flow for scene changes. The scene's AsyncOperation and progress from other work are
/// tracked separately.
/// </summary>
public interface ILoadingManager
{
    AsyncOperation async { get; set; }

    /// <summary>
    /// Progress from work other than the scene load. It is kept apart from asyncProgress so the two
    /// can be combined into one loading bar.
    /// </summary>
    float otherProgress { get; set; }
    float asyncProgress { get; set; }

    void loadScene();
    IEnumerator onLoadScene();
    /// <summary>
    /// Matches the Result callback signature, so it can be passed directly as the handler for a
    /// server reply.
    /// </summary>
    void goonManor(Result r);
}
