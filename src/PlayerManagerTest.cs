/*
 * Test player manager that adds nothing to the generic base.
 */
using UnityEngine;


public class PlayerManagerTest : PlayerManagerGeneric 
{
    public PlayerManagerTest()
    {
    }
}
