/*
 * Shows the player's gem count on the main canvas and animates changes: the stored total is
 * updated at once, while the label counts toward it. For gains, six gem icons first fly from a
 * given point onto the counter. Instance builds the display from a prefab on first use, and the
 * fly effect is built lazily after init has found the Gem object, whose position is the icons'
 * destination. The first icon to land starts the count, the last one hides the effect, and
 * listeners added through addPlayEndEvent run once when a count finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GemManage : MonoBehaviour
{
    static GemManage _instance = null;
    public static GemManage Instance
    {
        get
        {
            if (_instance == null)
            {
                //1 创建绑定游戏物体
                GameObject _go = Resources.Load<GameObject>("Gold/GemManage");//加载游戏物体
                // The prefab is cloned and parented under MainCanvas keeping its local layout;
                // init then caches the Gem label before anything reads it.
                _go = Instantiate(_go);
                Transform parTm = GameObject.Find("MainCanvas").transform;
                _go.transform.SetParent(parTm, false);
                //2 获取组件
                _instance = _go.GetComponent<GemManage>();
                _instance.init();

            }
            return _instance;
        }
    }

    GemEffect _gemEffect;

    /// <summary>
    /// Built on first use; the icons' anchored end point is the Gem object's local position.
    /// </summary>
    GemEffect gemEffect
    {
        get
        {
            if (_gemEffect == null)
            {
                GameObject effectObj = transform.Find("Effect").gameObject;

                Vector2 endPos = new Vector2(gem.transform.localPosition.x, gem.transform.localPosition.y);
                _gemEffect = new GemEffect(effectObj, endPos);
            }
            return _gemEffect;
        }
    }





    GameObject gem;
    Text gemText;
    public int PlayerGem
    {
        get
        {
            return User.Manage.Gem;
        }
    }

    private event Action onPlayEndEvent;
    private void init()
    {
        gem = transform.Find("Gem").gameObject;
        gemText = transform.Find("Gem/Text").GetComponent<Text>();
        gemText.text = PlayerGem + string.Empty;
    }

    public void addPlayEndEvent(Action playEndCallBack)
    {
        onPlayEndEvent += playEndCallBack;
    }

    /// <summary>
    /// Sets the stored total and the label at once with no animation; changeValue is a delta, e.g.
    /// 120 with -20 gives 100.
    /// </summary>
    public void onGemChange(int changeValue)
    {
        int startNum = PlayerGem;
        int num = startNum + changeValue;

        //修改数据
        User.Manage.changeGem(num);

        //改变显示
        gemText.text = num + string.Empty;

    }

    public void onGemChange(int changeValue, Vector2 startPos)
    {
        // The count starts from the stored total, not from whatever an interrupted count last
        // showed.
        int startNum = PlayerGem;
        int num = startNum + changeValue;

        //修改数据
        User.Manage.changeGem(num);
        // Stops a count still running from an earlier change; its end listeners were not called
        // yet and stay queued for the next count to finish.
        StopAllCoroutines();

        if (changeValue > 0)
        {
            SoundManager.Manage.playEffectById(1004);
            // Gains fly the icons in first and start the count when the first icon lands; losses
            // count down at once.
            playGetGemEffect(startPos, () =>
            {
                StartCoroutine(doGradualChange(startNum, changeValue, num));

            });
        }
        else
        {
            StartCoroutine(doGradualChange(startNum, changeValue, num));
        }


    }
    /// <summary>
    /// The float gains changeValue per second of frame time, so any change takes about one second:
    /// +60 at 60 fps adds 1 per frame and ends after about 60 frames.
    /// </summary>
    IEnumerator doGradualChange(float startNum, int changeValue, int targetNum)
    {

        SoundManager.Manage.playEffectById(1003);

        // A change of 0 takes the else branch and stops after one frame, since the start already
        // equals the target.
        int ascending = Math.Sign(changeValue);
        while (true)
        {
            startNum += Time.deltaTime * changeValue;
            yield return new WaitForEndOfFrame();
            gemText.text = (int)startNum + string.Empty;
            if (ascending > 0)
            {
                if (startNum >= targetNum)
                {
                    break;
                }
            }
            else
            {
                if (startNum <= targetNum)
                {
                    break;
                }
            }
        }

        // The last step can overshoot, so the exact target is written once the loop ends.
        gemText.text = targetNum + string.Empty;

        // End listeners are one-shot: they run once and are then dropped.
        if (onPlayEndEvent != null)
        {
            onPlayEndEvent();
            onPlayEndEvent = null;
        }
    }

    private void playGetGemEffect(Vector2 startPos, Action actionCallBack)
    {
        gemEffect.show(startPos, actionCallBack);
    }



    /// <summary>
    /// 获取宝石特效
    /// </summary>
    class GemEffect
    {
        /// <summary>
        /// Six flying icons under the Effect object, with a count of those still in flight and a
        /// callback for the first landing.
        /// </summary>
        GameObject effectObj;
        RectTransform gemParent;
        EffectItem[] goldAry;


        int moveCallBackCount;

        Action onMoveCallBack;

        /// <summary>
        /// The Effect object's first child holds one template icon; it becomes icon 0, five clones
        /// are added beside it, and all of them share onMoveEndCallBack.
        /// </summary>
        public GemEffect(GameObject effectObj, Vector2 targetPos)
        {
            this.effectObj = effectObj;
            gemParent = effectObj.transform.GetChild(0).GetComponent<RectTransform>();

            var gemObj = gemParent.GetChild(0).gameObject;
            gemObj.AddComponent<EffectItem>();

            goldAry = new EffectItem[6];

            for (int i = 0; i < goldAry.Length; i++)
            {
                GameObject gold = null;

                if (i == 0)
                {
                    gold = gemObj;
                }
                else
                {
                    gold = Instantiate(gemObj);
                    gold.transform.SetParent(gemParent, false);
                }
                EffectItem item = gold.GetComponent<EffectItem>();

                item.init(i, targetPos, onMoveEndCallBack);
                goldAry[i] = item;
            }

        }

        public void show(Vector2 startPos, Action onMoveCallBack)
        {
            // Resetting the counter and callback on each show lets the effect be replayed; icons
            // are placed before the object is made visible.
            moveCallBackCount = goldAry.Length;
            this.onMoveCallBack = onMoveCallBack;


            for (int i = 0; i < goldAry.Length; i++)
            {
                goldAry[i].doMove(startPos);
            }
            effectObj.SetActive(true);
        }

        /// <summary>
        /// Each icon calls this on landing: the first call runs and clears the show callback, and
        /// the call that brings the counter to 0 hides the effect.
        /// </summary>
        void onMoveEndCallBack()
        {
            moveCallBackCount--;
            if (onMoveCallBack != null)
            {
                onMoveCallBack();
                onMoveCallBack = null;
            }

            if (moveCallBackCount == 0)
            {
                effectObj.SetActive(false);
            }
        }

        /// <summary>
        /// 获取宝石特效项
        /// </summary>
        class EffectItem : MonoBehaviour
        {

            /// <summary>
            /// Idle is 1, so a field still at its default of 0 is not Idle.
            /// </summary>
            private enum MoveState
            {
                Idle = 1,
                FirstMove = 2,
                SecondMove = 3,

            }

            RectTransform _rectTm;
            Vector2 targetPos;

            RectTransform rectTm
            {
                get
                {
                    if (_rectTm == null)
                    {
                        _rectTm = transform as RectTransform;
                    }
                    return _rectTm;
                }
            }

            float distance;

            Vector2 inCirclePos;
            Vector2 initPos;
            Vector2 terminationPoint;

            float moveTime;

            Action onMoveEndCallBack;

            float secondMoveTime;

            float r = 100;

            MoveState _moveState;

            /// <summary>
            /// Setting a state runs that state's setup first. FirstMove aims the icon at its ring
            /// point, SecondMove jumps it to a jittered spot near there and aims it at the counter,
            /// and Idle reports the landing.
            /// </summary>
            MoveState moveState
            {
                get
                {
                    return _moveState;
                }
                set
                {
                    switch (value)
                    {
                        case MoveState.Idle:
                            if (onMoveEndCallBack != null)
                            {
                                onMoveEndCallBack();
                            }
                            break;
                        case MoveState.FirstMove:
                            initPos = rectTm.anchoredPosition + inCirclePos;
                            setMoveData(rectTm.anchoredPosition, initPos, 2);
                            rectTm.localScale = Vector3.one;
                            break;
                        case MoveState.SecondMove:
                            // Random.Range with ints excludes the upper bound, so each offset is
                            // -40 to 39.
                            targetPos = initPos + new Vector2(UnityEngine.Random.Range(-40, 40), UnityEngine.Random.Range(-40, 40));
                            setMoveData(targetPos, terminationPoint, secondMoveTime);
                            break;

                    }
                    _moveState = value;
                }

            }



            public void init(int index, Vector2 endPos, Action onMoveEndCallBack)
            {
                // Indices 0 to 5 give angles of -30, 30, 90, 150, 210 and 270 degrees, six points
                // 60 apart on a circle of radius r; index 0 gets an offset of (86.6, -50) from its
                // start.
                int angle = index * 60 - 30;
                // The second-leg factor grows from 2.0 to 2.5 with the index, so later icons land
                // slightly sooner.
                secondMoveTime = index * 0.1f + 2;


                inCirclePos.x = r * Mathf.Cos(angle * Mathf.PI / 180);
                inCirclePos.y = r * Mathf.Sin(angle * Mathf.PI / 180);

                terminationPoint = endPos;
                this.onMoveEndCallBack = onMoveEndCallBack;
            }


            public void doMove(Vector2 startPoint)
            {
                rectTm.anchoredPosition = startPoint;
                moveState = MoveState.FirstMove;


            }

            /// <summary>
            /// moveTime is a speed of distance times playSpeed units per second, so each leg lasts
            /// about 1/playSpeed seconds whatever its length: the 100-unit first leg at factor 2
            /// moves 200 per second and ends in 0.5 s.
            /// </summary>
            void setMoveData(Vector2 startPos, Vector2 endPos, float playSpeed)
            {
                rectTm.anchoredPosition = startPos;
                targetPos = endPos;

                distance = Vector2.Distance(startPos, endPos);

                moveTime = distance * playSpeed;
            }

            void Update()
            {
                if (!moveState.Equals(MoveState.Idle))
                {

                    // Exact equality is reached because MoveTowards returns the target itself when
                    // the step covers the remaining gap.
                    if (rectTm.anchoredPosition.Equals(targetPos))
                    {
                        if (moveState.Equals(MoveState.FirstMove))
                        {
                            moveState = MoveState.SecondMove;
                        }
                        else
                        {
                            moveState = MoveState.Idle;
                        }
                    }
                    else
                    {
                        rectTm.anchoredPosition = Vector2.MoveTowards(rectTm.anchoredPosition, targetPos, moveTime * Time.deltaTime);
                        if (moveState.Equals(MoveState.SecondMove))
                        {
                            // Scale is the remaining distance over the total, floored at 0.8: it
                            // falls from 1 to 0.8 over the first fifth of the leg and then holds.
                            float scale = Vector2.Distance(rectTm.anchoredPosition, targetPos) / distance;
                            scale = Mathf.Max(0.8f, scale);
                            rectTm.localScale = Vector3.one * scale;
                        }
                    }
                }
            }

        }

    }

    /// <summary>
    /// Shows or hides only the counter child, not the whole display.
    /// </summary>
    public void setGemActive(bool isShow)
    {
        gem.SetActive(isShow);
    }



}
