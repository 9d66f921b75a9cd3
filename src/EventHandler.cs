/// <summary>
/// Implemented by everything that listens on EventManager. Declared in the global namespace, so it is
/// the EventHandler that files with "using System;" see.
/// </summary>
public interface EventHandler {

	void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2);
}
