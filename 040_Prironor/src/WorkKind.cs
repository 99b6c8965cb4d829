/// <summary>
/// What a risk warning work item carries: a warning found by the client's own check (Query) or
/// one pushed by the server (Push).
/// </summary>
internal enum WorkKind
{
    Query,
    Push
}
