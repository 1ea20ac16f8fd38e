/// <summary>
/// Steering callback that receives a single float value.
/// </summary>
public delegate void onSteerMobile(float val);
