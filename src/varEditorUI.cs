/*
 * One editor row: each frame it shows its label and the controller's value at index, padded to two
 * digits (5 shows as "05"). It passes changeValue calls on to the controller.
 */
using TMPro;
using UnityEngine;

public class varEditorUI : MonoBehaviour
{
    public string labelText;
    public int currentValue;
    public int index;

    [Space]
    public TextMeshProUGUI label; 
    public TextMeshProUGUI number;
    void Update()
    {
        label.text = labelText;
        currentValue = gameController.controller.valores[index];
        number.text = currentValue.ToString("d2");
    }

    public void changeValue(int value)
    {
        gameController.controller.changeValue(value,index);
    }
}
