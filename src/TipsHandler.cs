/// <summary>
/// Implemented by tip views; AlertManager passes the tip text after creating the view.
/// </summary>
public interface TipsHandler {

	void F_ShowTip(string Parameter);
}
