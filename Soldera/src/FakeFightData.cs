/*
 * Unity component with two public methods, CreateOpponent and CreateTurn, both with empty bodies.
 */
using UnityEngine;

public class FakeFightData : MonoBehaviour
{
    public void CreateOpponent()
    {
    }

    public void CreateTurn()
    {
    }
}
