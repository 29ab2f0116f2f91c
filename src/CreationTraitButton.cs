/*
 * Drives one rune button on the creation screen; the object's name is the rune key. Hovering fills
 * and shows the panel named "TraitDescriptionPanel", and clicking passes the name to RuneButton on
 * the CharacterCreation component of "Charcter platform". Each frame, Update colours the button
 * green if the rune is applied, white if allowed() accepts it, or red otherwise, and a red rune is
 * also taken out of runesApplied.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CreationTraitButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Rune runeData;
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Alpha 1 shows the panel. On exit, alpha 0 hides it and the text is cleared.
        GameObject.Find("TraitDescriptionPanel").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        GameObject.Find("TraitDescriptionPanel").transform.GetChild(0).GetComponent<Text>().text = runeData.ToFullString();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GameObject.Find("TraitDescriptionPanel").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        GameObject.Find("TraitDescriptionPanel").transform.GetChild(0).GetComponent<Text>().text = "";
    }

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(onClicked);
    }

    public void updateData()
    {
        //name
        transform.GetChild(0).GetComponent<Text>().text = transform.name;

        //cost
        transform.GetChild(1).GetComponent<Text>().text = runeData.CreationCost.ToString();
    }

    public void onClicked()
    {
        GameObject.Find("Charcter platform").GetComponent<CharacterCreation>().RuneButton(transform.name);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("Charcter platform").GetComponent<CharacterCreation>().runesApplied.Contains(transform.name))
        {
            GetComponent<Image>().color = Color.green;
        }
        else if(GameObject.Find("Charcter platform").GetComponent<CharacterCreation>().allowed(runeData))
        {
            GetComponent<Button>().interactable = true;
            GetComponent<Image>().color = Color.white;
        }
        else
        {
            //remove if applied
            GameObject.Find("Charcter platform").GetComponent<CharacterCreation>().runesApplied.Remove(transform.name);
            // Only this branch sets interactable to false. The green branch leaves it as it was,
            // so an applied rune stays clickable and can be removed.
            GetComponent<Button>().interactable = false;
            GetComponent<Image>().color = Color.red;
        }
    }
}
