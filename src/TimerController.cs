using System.Collections.Generic;
using UnityEngine;

public class TimerController : MonoBehaviour
{
    // создаем список таймеров и действий
    // подписываемся на обновление и в каждый кадр проверяем список
    // если таймер отработал - выполняем кд.

    public const int NULL_ID = -1;
    /// <summary>
    /// Runs delayed actions on Time.time or Time.unscaledTime and can freeze unscaled timers during
    /// a deep pause.
    /// </summary>
    public static TimerController Instance;


    // список таймеров
    List<Node> ListOfTimers;
    /// <summary>
    /// maxID only drops when the highest ID is removed, so lower IDs freed earlier are not reused
    /// until that happens.
    /// </summary>
    int maxID = NULL_ID;
    int countTimers = 0;
    Node tempNode;

    bool deepPaused;
    float deepPauseBeginTime;


    public void DeepPauseTimers(bool deepPause)
    {
        if (deepPaused == deepPause) return;
        deepPaused = deepPause;
        if (deepPause)
        {
            // While deep paused Update returns early, so no timer fires.
            deepPauseBeginTime = TimeManager.TimeUnscaleTime;
        }
        else
        {
            float timer = TimeManager.TimeUnscaleTime - deepPauseBeginTime;
            for (int i = 0; i < countTimers; i++)
            {
                tempNode = ListOfTimers[i];
                if (tempNode.UnscaleTime)
                {
                    // Only unscaled timers are shifted by the pause length; scaled timers rely on
                    // Time.time, e.g. stopped with timeScale 0.
                    tempNode.CounterTimer += timer;
                }
            }
        }
    }

    /// <summary>
    /// Добавить новый таймер. Функция возвращает индекс таймера,
    /// либо -1, если действие не задано.
    /// </summary>
    public int AddTimer(float timer, System.Action act, bool unscale = false)
    {
        if (act == null) return NULL_ID;
        tempNode = new Node()
        {
            Timer = timer,
            ActionOn = act,
            UnscaleTime = unscale,
            CounterTimer = (unscale ? Time.unscaledTime : Time.time) + timer,
            ID = ((maxID + 1 == NULL_ID) ? 0 : ++maxID)
        };
        // добавляем таймер
        ListOfTimers.Add(tempNode);
        // и инкрементируем счетчик
        countTimers++;
        return tempNode.ID;
    }

    /// <summary>
    /// Удаляет таймер.
    /// </summary>
    public int StopTimer(int id)
    {
        // Returns NULL_ID in every case so callers can write id = StopTimer(id).
        if (id != NULL_ID)
        {
            for (int i = countTimers - 1; i >= 0; i--)
            {
                tempNode = ListOfTimers[i];
                if (tempNode.ID == id)
                {
                    if (tempNode.ID == maxID)
                    {
                        maxID--;
                    }
                    ListOfTimers.RemoveAt(i);
                    countTimers--;
                    break;
                }
            }
        }
        return NULL_ID;
    }

    /// <summary>
    /// Обновить таймер. Если вернулось -1, значит действие = null, 
    /// что равноценно удалению
    /// </summary>
    public int UpdateTimer(int id, float newTime, System.Action act, bool createIfNone = false, bool unscale = false)
    {
        // NULL_ID with createIfNone creates a new timer; without it nothing happens.
        if ((id == NULL_ID) && !createIfNone) return NULL_ID;
        bool delete = (act == null);
        if (delete)
        {
            StopTimer(id);
        }
        else
        {
            for (int i = countTimers-1; i >= 0; i--)
            {
                tempNode = ListOfTimers[i];
                if (tempNode.ID == id)
                {
                    tempNode.ActionOn = act;
                    tempNode.UnscaleTime = unscale;
                    // The new delay counts from now, not from the original start; Timer is left
                    // unchanged.
                    tempNode.CounterTimer = (unscale ? Time.unscaledTime : Time.time) + newTime;
                    return id;
                }
            }
        }
        // Reached when no timer with that ID exists or the action was null; creates one only if
        // allowed and the action is not null.
        return (createIfNone && (!delete)) ? AddTimer(newTime, act, unscale) : NULL_ID;
    }

    void Awake()
    {
        Instance = this;
        ListOfTimers = new List<Node>(10);
    }


    void Update()
    {
        if (deepPaused) return;

        float time = Time.time;
        float unscaleTime = Time.unscaledTime;
        // обновляем все таймеры
        // An action may stop other timers: the next index is kept inside the shortened list.
        for (int i = countTimers - 1; i >= 0; i = Mathf.Min(i, countTimers) - 1)
        {
            tempNode = ListOfTimers[i];
            if (tempNode.CounterTimer <= (tempNode.UnscaleTime ? unscaleTime : time))
            {
                // если таймер вышел - отрабатываем действие
                if (tempNode.ID == maxID)
                {
                    maxID--;
                }
                // удаляем запись
                ListOfTimers.RemoveAt(i);
                countTimers--;

                // проигрываем действие
                if (tempNode.ActionOn != null)
                {
                    tempNode.ActionOn();
                }
            }

        }
    }

    /// <summary>
    /// Запись - исходя из конструкции - четко равна таймеру
    /// </summary>
    class Node
    {
        // сколько нужно ждать
        public float Timer;
        // время срабатывания
        public float CounterTimer;
        // действие по истечению ожидания
        public System.Action ActionOn;
        // основан на Time.time или Time.unscaledTime
        public bool UnscaleTime;
        // индекс таймера
        public int ID;
    }
}
