/*
 * Keeps an object's editable variables in three parallel lists (names, integer values and an
 * active flag) that share one index.
 */
using System.Collections.Generic;
using UnityEngine;

public class editableObj : MonoBehaviour
{
    
    [HideInInspector] public Animator anim;

    public List<string> vars = new List<string>();
    public List<int> valors = new List<int>();
    public List<bool> status = new List<bool>();
    void Start()
    {
        gameObject.tag = "magicObj";   
    }

    void Update()
    {
        anim = this.GetComponent<Animator>();
    }

    /// <summary>
    /// Returns the new count, so callers subtract one to get their index. For example, the first
    /// variable added returns 1, which gives index 0.
    /// </summary>
    public int addVar(string varName,int valor)
    {
        vars.Add(varName);
        valors.Add(valor);
        status.Add(true);

        return vars.Count;
    }

    public void deleteVar(int index)
    {
       status[index] = false;
    }
    public void activeVar(int index)
    {
        status[index] = true;
    }

    public void setValor(int index,int valor)
    {
        valors[index] = valor;
    }
    public int getValor(int index)
    {
        return valors[index];
    }
}
