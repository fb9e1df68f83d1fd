/// <summary>
/// Callback that TimeDestroyer raises when it destroys its object.
/// </summary>
public delegate void OnDestroyed();
