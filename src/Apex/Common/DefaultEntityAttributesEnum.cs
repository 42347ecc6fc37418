namespace Apex.Common
{
	/// <summary>
	/// None is the only key and it is 0, so this enum provides no attribute keys of its own.
	/// </summary>
	[EntityAttributesEnumAttribute]
    //Don't use this enum, as you'll have no 'keys' available for your own use
    public enum DefaultEntityAttributesEnum
    {
        None = 0,
    }
}
