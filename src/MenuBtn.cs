using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides the menu that holds it and shows its target menu, when clicked or through DoAction.
/// </summary>
public class MenuBtn : MonoBehaviour
{
    public bcMenu targetMenu;
    public MenuTransition transition;

    void Awake()
    {
        Button button = GetComponent<Button>();
        if (button)
        {
            button.onClick.AddListener(DoAction);
        }
    }

    public void DoAction()
    {
        bcMenu menu = GetComponentInParent<bcMenu>();
        if (menu)
        {
            menu.Hide(transition);
        }
        targetMenu.Show(false, transition);
    }
}
