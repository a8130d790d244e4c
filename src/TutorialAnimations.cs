/*
 * Two coroutines override the SelfAnimCanvas animations: one steps through a list of sprites and
 * one flashes the image between two colors. Both read timeScale once when they start. With a
 * positive value they wait on WaitForSeconds objects; at zero they poll Time.realtimeSinceStartup
 * every frame. With RandomSpeed, each cycle picks new pause and play times from the given ranges.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Согласно этому скрипту, будут изменяться компоненты изображения объекта UI в Canvas
/// </summary>
public class TutorialAnimations : SelfAnimCanvas
{
    protected override IEnumerator AnimSwipeImage()
    {
        // Read once, so a timeScale change during the run does not switch the way of waiting.
        float ts = Time.timeScale;
        float btwnTime = 0f;
        float playTime = 0f;
        // A do-while, so the sprites play once even when Loop is false.
        do
        {
            // An empty sprite list ends the coroutine.
            if (ListSpriteSwipeImage.Length == 0) // если список изображений пуст, то останавливаем работу корутины
                break;
            if (RandomSpeed)
            {
                // выбираем время для анимации из заданных промежутков
                btwnTime = Random.Range(MinSpeedBetweenAnim, MaxSpeedBetweenAnim);
                playTime = Random.Range(MinSpeedPlayAnim, MaxSpeedPlayAnim);
                // The times are scaled by timeScale to offset scaled waiting. For example, with ts
                // 0.5 and btwnTime 2, the wait is 1 scaled second, which is about 2 real seconds.
                YI_SpeedBetweenAnim = new WaitForSeconds(btwnTime * ts);
                YI_SpeedPlayAnim = new WaitForSeconds(playTime * ts);
            }
            // Устанавливаем первую картинку
            Target.sprite = ListSpriteSwipeImage[0];
            // Время задержки между "анимациями", если timeScale > 0 оно будет в минус реализовано
            //, если == 0, то будет на основе Time.realtimeSinceStartup
            float pauseEndTime;
            // Without RandomSpeed, the YI_ waits already held by the component are used.
            if (ts > 0) yield return YI_SpeedBetweenAnim;
            else
            {
                // The real-time path uses the plain durations, because timeScale does not apply
                // there.
                pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? btwnTime : SpeedBetweenAnim);
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return null; // Ждем завершения
                }
            }
            // Запускаем цикл по сменам изображения
            for (int i = 1; i < ListSpriteSwipeImage.Length; i++)
            {
                // The frames start at index 1, because frame 0 was shown during the pause.
                Target.sprite = ListSpriteSwipeImage[i];
                if (ts > 0) yield return YI_SpeedPlayAnim;
                else
                {
                    pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? playTime : SpeedPlayAnim);
                    while (Time.realtimeSinceStartup < pauseEndTime)
                    {
                        yield return null; // Ждем завершения
                    }
                }
            }
        } while (Loop);
    }

    protected override IEnumerator AnimImageFlashColor()
    {
        float ts = Time.timeScale;
        float btwnTime = 0f;
        float playTime = 0f;
        // Never ends by itself; it stops only when it is stopped from outside.
        while (true)
        {
            if (RandomSpeed)
            {
                btwnTime = Random.Range(MinSpeedBetweenAnim, MaxSpeedBetweenAnim);
                playTime = Random.Range(MinSpeedPlayAnim, MaxSpeedPlayAnim);
                // Unlike the sprite animation, these times are not scaled, so they follow game
                // speed. For example, with ts 0.5 and playTime 2 the wait takes about 4 real
                // seconds.
                YI_SpeedBetweenAnim = new WaitForSeconds(btwnTime);
                YI_SpeedPlayAnim = new WaitForSeconds(playTime);
            }
            float pauseEndTime;
            if (ts > 0) yield return YI_SpeedBetweenAnim;
            else
            {
                pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? btwnTime : SpeedBetweenAnim);
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return null; // Ждем завершения
                }
            }
            // The image keeps EndColor for the play time and then goes back to BeginColor.
            Target.color = EndColor;
            if (ts > 0) yield return YI_SpeedPlayAnim;
            else
            {
                pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? playTime : SpeedPlayAnim);
                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return null; // Ждем завершения
                }
            }
            Target.color = BeginColor;
        }
    }
}
