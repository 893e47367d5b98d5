/*
 * Holds two inspector-set strings that InteractionSystem shows in its description and memento
 * windows.
 */
using UnityEngine;

public class Item_Description : MonoBehaviour
{
    public string IteDescription = "Desciption example";
    [TextArea]
    public string PreMementoDialogue = "Destroy or not";
}
