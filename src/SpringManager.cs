/*
 * Each LateUpdate calls UpdateSpring on every registered bone, in array order, after Update.
 */
using UnityEngine;

public class SpringManager : MonoBehaviour
{
    // ジッター対象を登録しておく
    public SpringBone[] springBones;

    void LateUpdate()
    {
        // ジッターのシミュレーションを行う
        for (var i = 0; i < springBones.Length; i++) {
            springBones[i].UpdateSpring();
        }
    }

}
