/// <summary>
/// Callback delegate shapes taking zero to five generically typed arguments and returning nothing.
/// </summary>
public delegate void CallBack();
public delegate void CallBack<T>(T arg1);
public delegate void CallBack<T, W>(T arg1, W arg2);
public delegate void CallBack<T, W, E>(T arg1, W arg2, E arg3);
public delegate void CallBack<T, W, E, R>(T arg1, W arg2, E arg3, R arg4);
public delegate void CallBack<T, W, E, R, Y>(T arg1, W arg2, E arg3, R arg4, Y arg5);
