/// <summary>
/// Wraps an array of chat messages; no logic of its own.
/// </summary>
public class ChatInfo : DataObject {
  public ChatInfo() {
  }

  public ChatMessage[] cmList {
    get;
    set;
  }
}
