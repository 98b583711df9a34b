/*
 * Holds the template instantiated for each message pack card.
 */
using UnityEngine;

public class LibraryMessageVP : ListVP
{
    public GameObject MessageTemplate;
}
