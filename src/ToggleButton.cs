/*
 * Listens to this object's Toggle and passes only switch-on events, never switch-offs, to
 * OnToggleClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour 
{
	private Toggle _toggle;

	private void Start () 
	{
		_toggle = gameObject.GetComponent<Toggle>();
		_toggle.onValueChanged.AddListener((isSelected) =>
		{
			if (!isSelected) return;
			OnToggleClick(isSelected);
		});
	}

	private void OnToggleClick(bool isSelected)
	{
	}
}
