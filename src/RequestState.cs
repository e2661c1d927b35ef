/// <summary>
/// Four request stages: Idle, Requested, and the outcomes Failed and Completed.
/// </summary>
public enum RequestState
{
    Idle,
    Requested,
    Failed,
    Completed
}
