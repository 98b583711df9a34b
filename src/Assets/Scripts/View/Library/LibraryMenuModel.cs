/*
 * Empty model with only a parameterless constructor and no state.
 */
using UnityEngine;

public sealed class LibraryMenuModel
{

    public LibraryMenuModel()
    { }

}
