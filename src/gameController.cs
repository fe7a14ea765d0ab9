/*
 * Singleton that runs the variable editor. showEditor takes an editableObj's names and values,
 * points the Cinemachine camera at it, blocks player interaction and spawns one UI row per
 * variable. changeValue writes edits back to the object, and exitEdit removes the rows and returns
 * the camera to the player.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class gameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so the field is null until this object's Start has run.
    /// </summary>
    public static gameController controller;

    private List<GameObject> currentVE = new List<GameObject>();
    public GameObject player;
    public GameObject varEditorConteiner;
    public GameObject varEditorPref;
    public GameObject exitButton;

    public bool playerCanInteract;

    public List<int> valores = new List<int>();

    private editableObj obj;

    private CinemachineVirtualCamera cam;

    void Start()
    {
        controller = this;
        playerCanInteract = true;
        cam = GameObject.Find("Main Camera").GetComponent<CinemachineVirtualCamera>();
        cam.Follow = player.transform;
    }

    void Update()
    {       

    }

    public void showEditor(List<string> var,List<int> _valores,editableObj _obj)
    {
        // Holds the same list reference that was passed in, so edits made through valores are seen
        // by anyone else holding that list.
        valores = _valores;
        obj = _obj;
        playerCanInteract = false;
        exitButton.SetActive(true);
        cam.Follow = _obj.gameObject.transform;

        for (int i = 0; i< var.Count; i++)
        {
            GameObject ve = Instantiate(varEditorPref, varEditorConteiner.transform);
            currentVE.Add(ve);
            ve.transform.localScale = new Vector2(1, 1);
            ve.GetComponent<folow>().target = _obj.transform;
            // Stacks the rows by index, so row i gets biasY times (i + 1). With biasY 5, row 2
            // sits 15 up, plus the one unit folow adds.
            ve.GetComponent<folow>().biasY += ve.GetComponent<folow>().biasY * i;

            varEditorUI scr = ve.GetComponent<varEditorUI>();
            scr.labelText = var[i];
            scr.index = i;
        }
    }

    public void changeValue(int n,int index)
    {
        valores[index] += n;
        obj.setValor(index,valores[index]);
    }

    public void disableMagic()
    {
        obj.anim.SetBool("magic",false);
    }

    public void exitEdit()
    {
        exitButton.SetActive(false);

        for (int i =0; i < valores.Count;i++)
        {
            Destroy(currentVE[i]);
        }
        currentVE.Clear();

        playerCanInteract = true;
        cam.Follow = player.transform;
    }
}
