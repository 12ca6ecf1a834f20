using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The rest of the engine's part, as Unity would play it: the keyboard, the trigger messages its
/// physics sends when two colliders meet, and the enemy's animation events, which its animator
/// controllers (not rebuilt) would call.
/// </summary>
public static class Host
{
    static readonly string[] Nodes = { "CamURTrigBox", "CamDRTrigBox", "EnemyBasePosition", "FinalDashBox" };
    static readonly HashSet<string> touching = new HashSet<string>();

    /// <summary>One frame of the loop, then the enemy's animation events and node triggers.</summary>
    public static void Frame()
    {
        Loop.Frame();
        GameObject enemy = GameObject.Find("Enemy");
        if (enemy == null) return;
        EnemyAi ai = enemy.GetComponent<EnemyAi>();
        bool storm = enemy.GetComponent<Animator>().GetBool("Storm Attack");
        if (storm && ai.cloakAtk && !ai.cloakMove) enemy.SendMessage("CloakGo");
        if (!storm && GameObject.Find("Cloak").GetComponent<Animator>().GetBool("Spin")) enemy.SendMessage("CloakEnd");
        foreach (DeleteSelf bolt in UnityEngine.Object.FindObjectsOfType<DeleteSelf>())
            if (bolt.thisAnimCon.GetBool("ending")) bolt.gameObject.SendMessage("DestroyGameObject");
        foreach (string name in Nodes)
        {
            Vector3 node = GameObject.Find(name).transform.position, at = enemy.transform.position;
            if (Math.Abs(node.x - at.x) >= 0.5f || Math.Abs(node.y - at.y) >= 1f) touching.Remove(name);
            else if (touching.Add(name)) Touch("Enemy", name);
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Frame();
    }

    /// <summary>Runs frames until the condition holds, at most the given number.</summary>
    public static bool Until(Func<bool> done, int most = 3000)
    {
        for (int i = 0; i < most && !done(); i++) Frame();
        return done();
    }

    /// <summary>Holds left (-1) or right (1); 0 releases.</summary>
    public static void Move(float x) =>
        InputAction.Fire("Movement", x == 0f ? InputActionPhase.Canceled : InputActionPhase.Performed, new Vector2(x, 0f));

    /// <summary>A jump tap: started, then performed on the release three frames later.</summary>
    public static void TapJump()
    {
        InputAction.Fire("Jump", InputActionPhase.Started);
        Frames(3);
        InputAction.Fire("Jump", InputActionPhase.Performed);
    }

    /// <summary>A jump hold: started, the runner leaves the ground two frames later, and the action
    /// is canceled once 0.2 s has passed with the key still down.</summary>
    public static void HoldJump()
    {
        InputAction.Fire("Jump", InputActionPhase.Started);
        Frames(2);
        Leave("JumpDetect", "Ground");
        Frames(8);
        InputAction.Fire("Jump", InputActionPhase.Canceled);
    }

    /// <summary>Sends who the trigger entry of the other object's collider.</summary>
    public static void Touch(string who, string other) =>
        GameObject.Find(who).SendMessage("OnTriggerEnter2D", GameObject.Find(other).GetComponent<Collider2D>());

    public static void Leave(string who, string other) =>
        GameObject.Find(who).SendMessage("OnTriggerExit2D", GameObject.Find(other).GetComponent<Collider2D>());
}
