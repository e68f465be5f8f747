using UnityEngine;

public class GameScript : MonoBehaviour
{
    public WeaponScript[] heroes;
    public GameObject game_over_panel; // child 0: the player won; child 1: the player lost
    public bool isGameOver;

    // The hero that is not on its turn may parry the attack that has just begun.
    public void SetParryTurn()
    {
        foreach (WeaponScript hero in heroes)
        {
            if (!hero.isTurn)
            {
                hero.isParry = false;
            }
        }
    }

    // Called when a weapon or shadow lands. Each hero's next turn runs its branch once.
    public void ChangeTurn()
    {
        if (isGameOver)
        {
            return;
        }
        foreach (WeaponScript hero in heroes)
        {
            hero.isTurn = !hero.isTurn;
            hero.isDone = false;
        }
    }

    // hero is 0 when Thor dies and 1 when the other hero dies; isHuman tells whether the dead hero
    // was the player's, so the panel shows the player's loss, else the win.
    public void GameOver(int hero, bool isHuman)
    {
        isGameOver = true;
        game_over_panel.SetActive(true);
        game_over_panel.transform.GetChild(isHuman ? 1 : 0).gameObject.SetActive(true);
    }
}
