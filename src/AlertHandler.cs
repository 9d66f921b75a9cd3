/*
 * Declares a single call for showing an alert with an optional string parameter.
 */
using UnityEngine;

public interface AlertHandler {

	void F_ShowAlert(string Parameter = "");
}
