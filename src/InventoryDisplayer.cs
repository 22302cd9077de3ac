/*
 * Rewrites the attached Text every frame with the rupee, key and bomb counts from the linked
 * Inventory, one per line. If either the Inventory or the Text is missing, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryDisplayer : MonoBehaviour
{
    Text text_component;
    public Inventory inventory;
    // Start is called before the first frame update
    void Start()
    {
        text_component = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inventory != null && text_component != null) {
            text_component.text = "Rupees: " + inventory.GetRupees().ToString() + "\n"
                                  + "Keys: " + inventory.GetKeys().ToString() + "\n"
                                  + "Bombs: " + inventory.GetBombs().ToString();
        }
    }
}
