using UnityEngine;

namespace Yandere
{
    public class Character : MonoBehaviour
    {
        public int no, type, sex, state;
        public GameObject holdItem;
        public Animator anim;
        public bool isDead, isExit, isSleep;
        public bool isNoRagDoll = true;
        // The slot of the character being carried, -1 for none.
        public int isDakko = -1;
        public int hairNo, rev, hairColor, eyeColor, megane;
        // cosNo is the saved costume; nowCosNo is the one worn (the pool costume, say).
        public int cosNo, nowCosNo;
        public bool inMensToilet, inWomensToilet, inDressingArea, inBasement, inPool, inWater, isSwim;
        // The speech bubble's text.
        public string talkText = "";

        void Start()
        {
            anim = GetComponent<Animator>();
        }

        public void showTalkText(string text)
        {
            talkText = text;
        }

        public void LookAtTarget2(int target)
        {
            transform.LookAt(Main.ch[target].transform);
        }

        // Takes the goal of the current state: a pitcher (51) faces the batter, character 2.
        public void newGoal()
        {
            if (state == 51)
            {
                LookAtTarget2(2);
            }
        }
    }
}
