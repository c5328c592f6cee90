/*
 * Runs a paged instruction viewer in which the Next and Previous handlers move a shared page
 * index, slide the leaving and arriving images with Animator clips, and show or hide the buttons
 * for the first and last pages. Each page change also starts a coroutine that locks both buttons
 * for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstructionScript : MonoBehaviour
{
    public GameObject[] InstructionIMG;
    public GameObject NextBtn;
    public GameObject PreviousBtn;

    /// <summary>
    /// Current page into InstructionIMG; starts at 0, so the Previous button is hidden in Start.
    /// </summary>
    int index;

    void Start()
    {
        PreviousBtn.SetActive(false);
    }
    public void NextBTN()
    {
        index += 1;
        // Pages 1 and 2 keep both buttons; reaching 3 falls to the branch below and hides Next.
        if (index > 0 && index < 3)
        {
            PreviousBtn.SetActive(true);
            NextBtn.SetActive(true);
        }
        else if (index < 4)
        {
            NextBtn.SetActive(false);
            PreviousBtn.SetActive(true);
        }
        InRight(index);
        // The new page slides in from the right while the previous one slides out to the left.
        OutLeft(index - 1);
        StartCoroutine("Interactivefalse");
    }
    public void PreviousBTN()
    {
        index-=1;
        // Returning to page 0 falls to the branch below, which hides Previous.
        if (index > 0 && index < 3)
        {
            NextBtn.SetActive(true);
            PreviousBtn.SetActive(true);
        }
        else if (index < 4)
        {
            PreviousBtn.SetActive(false);
            NextBtn.SetActive(true);
        }
        OutRight(index + 1);
        InLeft(index);
        StartCoroutine("Interactivefalse");
    }
    /// <summary>
    /// Disables both buttons for one second so a second tap can't start another slide before this
    /// one ends.
    /// </summary>
    IEnumerator Interactivefalse()
    {
        PreviousBtn.GetComponent<Button>().interactable = false;
        NextBtn.GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(1);
        NextBtn.GetComponent<Button>().interactable = true;
        PreviousBtn.GetComponent<Button>().interactable = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void InRight(int page)
    {
        InstructionIMG[page].GetComponent<Animator>().Play("rightin");
    }
    public void InLeft(int page)
    {
        InstructionIMG[page].GetComponent<Animator>().Play("leftin");
    }
    public void OutLeft(int page)
    {
        InstructionIMG[page].GetComponent<Animator>().Play("leftout");
    }
    public void OutRight(int page)
    {
        InstructionIMG[page].GetComponent<Animator>().Play("rightout");
    }
}
