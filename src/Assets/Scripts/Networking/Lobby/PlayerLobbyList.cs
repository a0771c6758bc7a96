/*
 * Holds the lobby's player entries and drives the start button from them, showing it on request
 * and passing ready toggles on to every entry.
 */
using System.Collections.Generic;        // for List<>
using UnityEngine;                       // for Monobehaviour
using UnityEngine.UI;


public class PlayerLobbyList : MonoBehaviour
{
    public List<PlayerLobbyItem> playerList;

    [SerializeField]
    Button startButton;

    public void ActivateStartButton()
    {
        startButton.gameObject.SetActive(true);
    }

    public void UpdateStartButton()
    {
        // Starts clickable and any entry that is not ready turns it off, so an empty list leaves
        // it clickable.
        startButton.interactable = true;
        foreach (var item in playerList)
        {
            if (!item.GetComponent<MyRoomPlayer>().readyToBegin)
            {
                startButton.interactable = false;
            }
        }
    }

    public void ChangeReady()
    {
        foreach (var item in playerList)
        {
            item.ChangeReady();
        }
    }
}
