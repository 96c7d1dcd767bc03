/*
 * This popup has no behaviour of its own beyond PopManager.
 */
using UnityEngine;

public class PopChangename : PopManager
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
