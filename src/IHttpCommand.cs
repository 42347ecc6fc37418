using UnityEngine;
using System.Collections;

public interface IHttpCommand
{
    /// <summary>
    /// fail defaults to null, so an implementation has to check it before reporting a failure
    /// through it.
    /// </summary>
    void actionRequest(string action, string command, string pr, HttpCommand.success fr, HttpCommand.fail fail = null);
    void loginRequest(string un, string pw, HttpCommand.success fr, GameRoot.VVF f = null);

    void initGameRootConfig(GameRoot.VVF cb);

    /// <summary>
    /// callbackTarget is optional and may be null when no object should receive the reply.
    /// </summary>
    void sendGet(string url, string data, GameObject callbackTarget = null);

    void registerRequest(string un, string pw, HttpCommand.success fr);

    /// <summary>
    /// This is a coroutine: it does nothing until it is started with StartCoroutine, and its result
    /// arrives only through cb.
    /// </summary>
    IEnumerator loadMoney(ServerInfo serverInfo, GameRoot.VSF cb);
}
