/*
 * A Button subclass that adds only a public integer Page.
 */
using UnityEngine;

public class PageButton : Button 
{
	public int Page;
}
