/// <summary>
/// Library for all Callback types we can accept/ encapsulate/ keep track
/// </summary>

#region CALLBACK TASKS, BASELINES
public delegate void Callback();
#endregion

#region CALLBACK TASKS WITH 1 Parameter
/// <summary>
/// Same name as Callback; C# tells them apart by the number of type parameters.
/// </summary>
public delegate void Callback<T>(T arg1);
#endregion

#region CALLBACK TASKS WITH 2 PARAMETERS
public delegate void Callback<T, U>(T arg1, U arg2);
#endregion
