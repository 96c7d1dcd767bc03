/*
 * A popup type with no members of its own; all its behaviour comes from PopManager.
 */
using UnityEngine;

public class PopUpdateClient : PopManager
{
}
