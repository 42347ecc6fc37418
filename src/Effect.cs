/*
 * Holds one effect's current and next-level settings, parsing each "key:value;key:value" string
 * into a dictionary whenever it is assigned. getEffectValue and getNextEffectValue then look keys
 * up in those dictionaries and return null for a missing key.
 */
using System;
using System.Collections.Generic;

/*
 * 战舰、建筑物、科技、设备的特效
 *
 * 与EffectConfig的区别在于effectSetting的内容不同
 */
public class Effect : DataObject {
  Dictionary<string, string> effectSettingDic;
  private string _effectSetting;
  Dictionary<string, string> nextEffectSettingDic;
  private string _nextEffectSetting;

  public Effect() {
  }

  public double finalValue { get; set; }
  public EffectConfig config { get; set; }

  public string effectSetting {
    get {
      return _effectSetting;
    }
    set {
      _effectSetting = value;
      // A fresh dictionary is made on every set, so null leaves it empty. Pieces without a colon
      // are skipped, "a:b:c" keeps only a → b, and a repeated key makes Add throw;
      // "atk:10;range:3" gives atk → "10" and range → "3".
      effectSettingDic = new Dictionary<string, string>();
      if (value == null) {
        return;
      }
      //effectSetting结构为key1:value1;key2:value2
      string[] configs = value.Split(';');
      foreach (var kv in configs) {
        string[] keyValue = kv.Split(':');
		if(keyValue.Length >= 2){
			effectSettingDic.Add(keyValue[0], keyValue[1]);
		}
      }
    }
  }
  
  public string nextEffectSetting {
    get {
      return _nextEffectSetting;
    }
    set {
      _nextEffectSetting = value;
      nextEffectSettingDic = new Dictionary<string, string>();
      if (value == null) {
        return;
      }
      //effectSetting结构为key1:value1;key2:value2
      string[] configs = value.Split(';');
      foreach (var kv in configs) {
        string[] keyValue = kv.Split(':');
		if(keyValue.Length >= 2){
			nextEffectSettingDic.Add(keyValue[0], keyValue[1]);
		}
      }
    }
  }
  
  /// <summary>
  /// The dictionary exists only after effectSetting has been assigned at least once, even to null;
  /// before that the lookup throws NullReferenceException.
  /// </summary>
  public string getEffectValue(string key) {
    string value;
    if (effectSettingDic.TryGetValue(key, out value)) {
      return value;
    }
    return null;
  }
  
  public string getNextEffectValue(string key) {
    string value;
    if (nextEffectSettingDic.TryGetValue(key, out value)) {
      return value;
    }
    return null;
  }
}
