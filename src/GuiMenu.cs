using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the in-game menus: each menu overrides what it shows and how it goes away.
/// </summary>
[System.Serializable]
public class GuiMenu : MonoBehaviour
{
	public GuiMenu (  ) {
	}
	
	public virtual void SetGuiManager (GuiManager gui)
	{
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual IEnumerator Play ()
	{
		yield break;
	}
	
	public virtual IEnumerator EliminarTodo()
	{
		yield break;
	}
	
	public virtual void EliminarTodoSinRetardo()
	{
	}
	
	public virtual void DesbloquearPause()
	{
	}
	
	public virtual void Main ()
	{
	}
}
