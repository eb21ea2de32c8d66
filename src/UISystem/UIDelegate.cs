/*
 * UI callback types: one returns progress as a float, one returns text as a string, and the other
 * four return void.
 */
namespace UISystem
{
	public delegate float OperatingProgress();
	public delegate string OperatingText();
	public delegate void UIEventDelegate();
	public delegate void UIMessageDelegate();
	public delegate void UIMessageDelegateGOParam(UnityEngine.GameObject param);
	public delegate void UIMessageDelegateOneParam(int param);
}
