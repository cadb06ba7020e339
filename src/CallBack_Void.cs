/// <summary>
/// Callback with no arguments and no result.
/// </summary>
public delegate void CallBack_Void();

/// <summary>
/// 结果回调（成功与否）
/// </summary>
public delegate void CallBack_Void_B(bool result);

/// <summary>
/// 支付结果回调（成功与否，计费点id，数量）
/// </summary>
public delegate void CallBack_Void_BII(bool result, int id, int num);
