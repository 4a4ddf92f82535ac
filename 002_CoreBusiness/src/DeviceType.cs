namespace Core.Business;

/// <summary>
/// The device a user is connected from; stored as a byte in UserDevice keys ("userId-device").
/// </summary>
public enum DeviceType : byte
{
}
