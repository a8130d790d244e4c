/*
 * Supplies and plays the scripted dialogue of three missions, in Russian when
 * GLOBAL_STATIC_INFO.RUL is true and in English otherwise. GetDialog returns subtitle records
 * holding text and a duration, and GetDialogAudio returns clip records; both are keyed by the same
 * zero-based mission and dialog indices and return null for any pair they do not know. PlayDialog
 * fetches both for one pair, passes the clips to PlayDialogAudio, which schedules each one on
 * TimerController at a running time offset, and passes the texts and durations to
 * UIControllerDialog.I.ManualShow. The language flag is read again on every lookup, so changing it
 * affects the next dialog played rather than one already scheduled.
 */
using UnityEngine;

/// <summary>
/// All methods here are static and keep no state between calls, so they can be called without an
/// instance in a scene; the public int fields are the only per-instance data.
/// </summary>
public class MissionsDialogs : MonoBehaviour {

	/// <summary>
	/// Public fields on a MonoBehaviour are serialized by Unity and shown in the Inspector, so M, D
	/// and S can be set per component in the editor; no method in this class reads them.
	/// </summary>
	public int M;
	public int D;
	public int S;
	
    /// <summary>
    /// These pieces are joined by AudPath in the order root, language folder, then the _M, _D and
    /// _S markers, each followed by a one-based number.
    /// </summary>
    private static string pthSRoot = "Missions/MissionSounds";
    private static string pthSEn = "/ENG";
    private static string pthSRu = "/RUS";
    private static string pthSMis = "_M";
    private static string pthSDia = "_D";
    private static string pthSSub = "_S";

    /// <summary>
    /// Holds one entry per mission, in mission order; each value equals the number of dialog cases
    /// GetDialog handles for that mission (indices 0 to 10, 0 to 10 and 0 to 21). A new dialog case
    /// needs the matching entry raised, or code sizing loops from this array will not reach it.
    /// </summary>
    public static int[] DinM = new int[] { 11, 11, 22 };

    /// <summary>
    /// Picks the language folder from the global flag on each access, so the value follows the flag
    /// when it changes at run time.
    /// </summary>
    private static string langSuf
    {
        get { return GLOBAL_STATIC_INFO.RUL ? pthSRu : pthSEn; }
    }

    /// <summary>
    /// Turns zero-based indices into one-based path numbers. Example in English with m = 0, d = 2,
    /// s = 0: root "Missions/MissionSounds", then "/ENG", then "_M1", "_D3", "_S1", giving
    /// "Missions/MissionSounds/ENG_M1_D3_S1".
    /// </summary>
    private static string AudPath(int m, int d, int s)
    {
        return pthSRoot + langSuf + pthSMis + (m + 1).ToString() + pthSDia + (d + 1).ToString() + pthSSub + (s + 1).ToString();
    }

    /// <summary>
    /// Looks up the subtitle lines of one dialog by nested switches on language, mission and
    /// dialog. Each call builds a new array, so a caller can change the result without affecting
    /// later calls. Any mission outside 0 to 2, or any dialog index without a case, falls through
    /// the breaks to the final return null, and negative indices end the same way.
    /// </summary>
    public static UIControllerDialog.RecordDialog[] GetDialog(int mission, int dialog)
    {
       
        // Both language branches must list the same mission and dialog indices, because PlayDialog
        // asks with the same pair whichever language is active and shows nothing when this returns
        // null.
        if (GLOBAL_STATIC_INFO.RUL)
        {
            // Mission and dialog numbers are zero-based here, while the audio paths used for the
            // same dialog count from one.
            switch (mission)
            {
                // The break after the inner switch is needed because C# forbids falling from one
                // case section into the next; it sends an unknown dialog index of mission 0 on to
                // the final return null.
                case 0:                          { switch (dialog) {
                        // The second constructor argument becomes the record's time field, which
                        // PlayDialog copies into the times array given to ManualShow, so it sets
                        // how long this line stays on screen.
                        case 0: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Какого черта?! Кто поднял тревогу?!", 2.4f)  };
                        case 1: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Джейк: А я тебе говорил, что эти глушилки паленые, да и тип этот мутный!", 3.5f) };
                        // A dialog with several records is shown as a sequence in array order.
                        // This one has two text records but GetDialogAudio returns a single clip
                        // for it, which is allowed because subtitles and audio are timed
                        // separately.
                        case 2: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Давай сваливать! Больше мы собрать не успеем!", 2.9f), new UIControllerDialog.RecordDialog("Зэд: Внизу на парковке стоит машина, на ней мы сможем выбраться!", 3.3f) };

                        case 3: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Беги за мной!", 1.0f) };
                        case 4: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Осторожно! Они за углом!", 1.8f) };
                        case 5: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Копы! Пригнись!", 1.5f) };

                        // Durations with three decimals, such as 4.022, can be kept equal to clip
                        // lengths by hand, since the subtitle timing is not read from the audio
                        // clips.
                        case 6: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: эээээээээ зараза! Прорывайся к пикапу, я догоню", 4.022f) };
                        case 7: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Я поведу, запрыгивай в кузов, будешь нас прикрывать", 3.400f) };
                        case 8: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Стреляй, стреляй по ним!", 1.611f) };

                        // Two text records against one clip again: the first line shows for 1.8
                        // and the second for 5.804, while the audio side plays its single clip for
                        // the whole dialog.
                        case 9: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Джейк: Получай, сволочь!", 1.8f), new UIControllerDialog.RecordDialog("Джейк: ЮХУУУ! Как круто они разлетаются! Всегда мечтал взорвать тачку!", 5.804f) };
                        // Dialog 10 is the last case of mission 0, which matches the first entry
                        // of DinM being 11.
                        case 10: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Я пойду подлечусь, а ты пока отвези эту машину в порт, о ней там позаботятся", 4.5f) };

                } break;}
                // Mission 1 also covers dialog indices 0 to 10, matching DinM[1] being 11.
                case 1:                          {
                        switch (dialog)
                        {


                            // Two records here line up one to one with the two clips _D1_S1 and
                            // _D1_S2 returned by GetDialogAudio for the same pair.
                            case 0: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Есть разговор, срочно приезжай ко мне!", 2.736f), new UIControllerDialog.RecordDialog("Джейк: Хорошо! Выезжаю!", 1.456f) };
                            case 1: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Я выяснил, где тот тип, поехали сначала за стволами, а потом к нему.", 3.774f) };

                            // The 3.98 duration of the first record is close to the 3.979 passed
                            // with the first Russian clip of this dialog in GetDialogAudio.
                            case 2: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Джейк: Эй, Томми! Дружище, есть разговор!", 3.98f), new UIControllerDialog.RecordDialog("Томми: Нет, нет нет, это не я! Я не виноват!", 3.506f) };
                            
                            case 3: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Запрыгивай в машину, его нельзя упустить!", 2.403f) };
                            case 4: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Гони, гони,гони! Щас уйдет, поднажми!", 2.503f) };
                            case 5: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Томми: Щас мы поговорим засранцы!", 2.082f) };
                            
                            // The five records here pair with the five clips _D7_S1 to _D7_S5; the
                            // Russian audio list passes 5.551 and 4.984 with its first and last
                            // clips, the same numbers as the durations of the first and last
                            // records here.
                            case 6: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Томми: Нет, нет, пожалуйста, не убивайте, это не я! Вас заказали!", 5.551f),
                                         new UIControllerDialog.RecordDialog("Джейк: ЧЁ?! КТО?!", 1.825f),
                                         new UIControllerDialog.RecordDialog("Томми: Нет! Нет! Не могу! Вы его не знаете! Он… он нет, не скажу! Он грохнет меня!", 7.301f),
                                         new UIControllerDialog.RecordDialog("Зэд: Считаю до трех и выношу тебе мозги! РАЗ…", 3.641f),
                                         new UIControllerDialog.RecordDialog("Томми: Ладно…лллладно! Это Мистер Мартинас! Он владеет частью этого города!", 4.984f)
                                     };
                            // The audio for this index continues the previous sound numbering as
                            // _D7_S6 instead of starting a new _D8 set, so dialog index and file
                            // numbers differ from here to the end of mission 1.
                            case 7: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: ДВА, ТРИ", 1.85f) };
                            // Pairs with the clips _D7_S7 and _D7_S8, the last two of the shared
                            // numbering that started at dialog 6.
                            case 8: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Джейк: Какого черта?!", 2.107f), new UIControllerDialog.RecordDialog("Зэд: Я же сказал, что досчитаю до трех…", 1.952f) };


                            // Two text records but only the single clip _D8_S1 on the audio side;
                            // the subtitles still show both lines for 4.866 and then 2.6.
                            case 9: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Эй, а я про него что-то слышал! У него свой завод и магазин техники.", 4.866f), new UIControllerDialog.RecordDialog("Зэд: Он действительно владеет частью города!", 2.600f) };
                            // Paired with clip _D9_S1, two file numbers behind its dialog index
                            // because dialogs 6 to 8 shared one numbered set.
                            case 10: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Можешь забрать его тачку. Она ему точно уже не понадобится.", 3.784f) };
                        } break;
                    }
                // Mission 2 has dialog cases 0 to 21, which is why DinM[2] is 22; indices 22 and
                // above return null.
                case 2:                          
                    {
                        switch (dialog)
                        {


                            // A single long line with a 5.828 duration, paired with the single
                            // clip _D1_S1 of mission 3 in the sound paths, since the paths count
                            // missions from one.
                            case 0: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Чувак, ты же хочешь отомстить этому Мистеру Мартинасу? Прыгай в тачку и езжай ко мне", 5.828f) };
                            
                            // Thirteen text records here against seven clips in GetDialogAudio, so
                            // several subtitle lines share one clip; the subtitle total is the sum
                            // of these thirteen durations, independent of the audio schedule.
                            case 1: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Зэд: Поехали в магазин одежды", 1.548f),
                                         new UIControllerDialog.RecordDialog("Джейк: Че, решил себе платье прикупить?", 2.248f),
                                         new UIControllerDialog.RecordDialog("*Ржач*", 1.3f),
                                 new UIControllerDialog.RecordDialog("Зэд: Короче, теперь серьезно. Этот Мартинас мужик крутой,", 3.715f),
                                 new UIControllerDialog.RecordDialog("Зэд: и этому делу надо подходить с умом, а не как с этими глушилками в банке.", 3.8f),
                                 new UIControllerDialog.RecordDialog("Зэд: Едем мы не за платьями, а за масками, чтобы рожи прикрыть.", 3.3f),
                                 new UIControllerDialog.RecordDialog("Зэд: Чувак с района, который на него работает и тоже недолюбливает, слил мне информацию, что Мартинас", 5.5f),
                                 new UIControllerDialog.RecordDialog("Зэд: отправляет свои деньги в инкассаторских машинах сегодня в банк. Их-то мы и заберем.",5.5f),
                                 new UIControllerDialog.RecordDialog("Джейк: Эмммм… Ты хочешь сказать, что они так просто возьмут и отдадут нам деньги?", 4.36f),
                                 new UIControllerDialog.RecordDialog("Джейк: И вообще, сколько машин, сколько бабла?", 3.000f),
                                 new UIControllerDialog.RecordDialog("Зэд: Бабла дофига, но придется поделиться с тем, кто нам слил инфу", 3.8f),
                                 new UIControllerDialog.RecordDialog("Зэд: и с тем, кто их задержит на светофоре и последний попросил за это немало!", 4.1f),
                                 new UIControllerDialog.RecordDialog("Зэд: Наша цель не бабло, а месть… ну и бабло!", 3.533f)
                                     };
                            // Four records, paired one to one with the four clips _D3_S1 to _D3_S4
                            // for this dialog.
                            case 2: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Зэд: Лучше-то ничего не нашел?!", 1.751f),
                                 new UIControllerDialog.RecordDialog("Джейк: Да нормальные маски", 1.125f),
                                 new UIControllerDialog.RecordDialog("Зэд: А давай поменяемся?", 1.557f),
                                 new UIControllerDialog.RecordDialog("Джейк: Погнали уже!", 0.888f)
                                     };

                            // Two subtitle records but one clip, _D4_S1, on the audio side.
                            case 3: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Зэд: Надо перекрыть дорогу, чтобы они не смогли проехать.", 2.19f),
                                 new UIControllerDialog.RecordDialog("Зэд: Рады они нам точно не будут, так что, когда начнут стрелять, не мешкай!",3.5f)
                                     };
                            // One subtitle record shown for 3.5 while GetDialogAudio returns three
                            // clips, _D5_S1 to _D5_S3, for this index, so the audio can run past
                            // the text.
                            case 4: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Зэд: Вали их! Еще один за грузовиком! Перезарядка!",3.5f)
                                     };


                            // Dialogs 5 to 7 each return one record and one clip, keeping text and
                            // audio counts equal.
                            case 5: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Зэд: Запрыгивай в грузовик, встретимся в порту!",2.866f)
                                     };
                            case 6: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Зэд: Загоняй в соседний!",1.847f)
                                     };
                            case 7: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Зэд: Теперь их надо погрузить на баржу! Залезай в кран!",3.296f)
                                     };

                            // The Russian list has two records for this index while the English
                            // branch has one; the audio side has one clip in both languages.
                            case 8: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Зэд: Круто! Мы разорили одну из его территорий, но главное, нельзя останавливаться!",5.37f) ,
                                 new UIControllerDialog.RecordDialog("Зэд: Надо довести это дело до конца!",2f)
                                     };

                            // Two records shown for 4.574 and then 3.9, paired with the single
                            // clip _D10_S1.
                            case 9: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Зэд: Чувак! Езжай в оружейный магазин за дробовиком и быстро дуй ко мне!",4.574f),
                                         new UIControllerDialog.RecordDialog("Зэд: Сейчас идеальное время, чтобы нанести Мартинасу еще один удар!", 3.9f)
                                     };
                            // Two records, paired with the two clips _D11_S1 and _D11_S2.
                            case 10: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Зэд: Вот его магазин! Давай там все разнесем! Этот чувак будет вне себя когда узнает об этом!",5.918f),
                                         new UIControllerDialog.RecordDialog("Зэд: Вперед! Разнесём тут все! ",2.07f)
                                     };
                            // A single record shown for 3.488, paired with clip _D12_S1.
                            case 11: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Джейк: О ДА! *Злобный смех* Как круто оно разлетается!", 3.488f) };


                            // Index 12 of mission 2 pairs with clip _D13_S1; from dialog 0 through
                            // 21 the mission 2 sound numbers are always the dialog index plus one.
                            case 12: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Отлично! Сваливаем, а то щас копы набегут!", 2.989f) };
                            // The first record has a speaker prefix other than those of the
                            // surrounding lines; it pairs with clip _D14_S1 and the second record
                            // with _D14_S2.
                            case 13: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Коп: Ни с места! Бросьте оружие и поднимите руки!", 3.852f),
                                         new UIControllerDialog.RecordDialog("Зэд: Валим Валим Валим!!!! В машину, иначе нас тут грохнут!", 3.577f)
                                     };


                            // One record and one clip, _D15_S1.
                            case 14: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Скорее, валим отсюда! Я знаю одно место, гони в мастерскую!", 3.914f) };
                            // Three records paired with the three clips _D16_S1 to _D16_S3.
                            case 15: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Джейк: Воу! Это было круто", 1.984f),
                                         new UIControllerDialog.RecordDialog("Зэд: Я уже палец натёр об курок",2.229f),
                                         new UIControllerDialog.RecordDialog("Зэд: Отвези меня домой. Мне нужно подготовиться к последней части нашего плана, чтобы добить Мартинаса.", 5.481f)
                                     };
                            // Two Russian records against one English record and one clip,
                            // _D17_S1, in both languages.
                            case 16: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Зэд: Алё! Ты готов поджарить Мартинаса?",2.406f),
                                         new UIControllerDialog.RecordDialog("Зэд: Тогда гони в оружейный магазин за винтовкой, а потом ко мне.",4.000f)
                                     };

                            // Six Russian records here, five in English, and three clips on the
                            // audio side; any change to one list leaves the others untouched.
                            case 17: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Зэд: Я придумал как пробраться на территорию завода Мартинаса.",3.028f),
                                 new UIControllerDialog.RecordDialog("Зэд: Перехватываем один из грузовиков его фирмы, переодеваемся в форму",3.500f) ,
                                 new UIControllerDialog.RecordDialog("Зэд: его работников, а им вежливо предлагаем прокатиться связанными в кузове",4.900f),
                                 new UIControllerDialog.RecordDialog("Джейк: Ты бомбу достал?",1.517f),
                                 new UIControllerDialog.RecordDialog("Зэд: Да, правда она рванёт по таймеру",2.164f),
                                 new UIControllerDialog.RecordDialog("Зэд: и у нас будет мало времени на то, чтобы убраться оттуда",3.000f)
                                     };
                            // One record and one clip, _D19_S1.
                            case 18: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Зэд: Забирайся на крышу того здания и прикрой меня!",3.152f)
                                     };


                            // Dialogs 19 to 21 close the mission's case list; a new dialog after
                            // 21 needs a case in both language branches here, cases in
                            // GetDialogAudio, and a higher DinM[2].
                            case 19: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Джейк, ты меня видишь?",1.566f) };
                            // Two records paired with clips _D21_S1 and _D21_S2.
                            case 20: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Джейк: Да, вижу" ,0.933f),
                                         new UIControllerDialog.RecordDialog("Зэд: Смотри, там пара охранников мешают мне пройти. Сними их!",4.138f)
                                     };
                            // Index 21 is the highest dialog any mission handles, matching DinM[2]
                            // of 22.
                            case 21: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Зэд: Чёрт! Джейк, сними скорее охрану! Тут через пару минут всё рванёт!", 4.289f) };

                            

                            // An unknown dialog index of mission 2 reaches this default, then the
                            // break below leaves the mission switch and the method returns null.
                            default: break;
                        }
                        // Needed because C# does not allow falling out of this case section into
                        // the default below.
                        break;
                    }
                // A mission index outside 0 to 2 lands here and ends in the final return null.
                default: break;
            }
        }
        else
        {
            // The English branch mirrors the Russian one case for case; the texts can differ in
            // how many records a dialog has, but every index that has a Russian case also has an
            // English one.
            switch (mission)
            {
                case 0:                          { switch (dialog) {
                        // Same duration role as in the Russian list; English durations differ from
                        // the Russian ones (2.427 here against 2.4) because each is set on its
                        // own.
                        case 0: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: What the hell! Who did raise alarm?", 2.427f)  };
                        case 1: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Jack: I know that the silencers are faked and this guy is sneaky!", 3.95f) };
                        // Two records shown for 2.6 and then 2.8, with one English clip for this
                        // index in GetDialogAudio.
                        case 2: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Let's get out of here! We have no time.", 2.6f), 
                                                                               new UIControllerDialog.RecordDialog("Zed: There is a car on the parking lot. We can drop out on it.", 2.8f) };

                        case 3: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Follow me!", 0.8f) };
                        case 4: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Be careful! They are round the corner.", 2.071f) };
                        case 5: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Cops! Lie down!", 1.499f) };

                        case 6: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Oh, damn it! Break through to the pickup truck! I catch you up", 4.2f) };
                        case 7: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: I'll drive and you get to the body and cover our backs", 3.9f) };
                        case 8: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Shoot! Shoot them!", 1.295f) };

                        // Two records here; the first line is shown longer (4.374) than in the
                        // Russian list, and the audio side plays one clip.
                        case 9: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Jack: Take that, bastard! Yippee! They smashed so cool!", 4.374f), new UIControllerDialog.RecordDialog("Jack: I've always dreamed to blow up a car.", 1.5f) };
                        case 10: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: I get some medical treatment while you bring a car to the port, they take care of it.", 5.767f) };

                } break;}
                case 1:                          {
                        switch (dialog)
                        {


                            // Two records paired with the two English clips _D1_S1 and _D1_S2.
                            case 0: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: I have a bone to pick with you.", 1.601f), new UIControllerDialog.RecordDialog("Jack: Okay. On my way!", 2.071f) };
                            case 1: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: I found that guy, let's take guns and go to him.", 3.246f) };

                            // Paired with the two clips _D3_S1 and _D3_S2; the English audio
                            // entries here carry no extra numbers, unlike the Russian ones.
                            case 2: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Jack: Hey, Tommy! Buddy, we have a bone to pick with you!", 3.901f), new UIControllerDialog.RecordDialog("Tommy: No, no, no. It's not me. I'm not a fault!", 2.791f) };
                            
                            case 3: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Hop on! We can't miss him.", 1.735f) };
                            case 4: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Go on! Go on! Go on! He's going to cut ass! Drive!", 3.935f) };
                            case 5: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Tommy: We're going to talk, piece of shit!", 2.544f) };
                            
                            // Five records paired with English clips _D7_S1 to _D7_S5, none of
                            // which is given an extra number.
                            case 6: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Tommy: No, no, please, don't kill me! It's not me! They put out a contract on you!", 5.662f),
                                         new UIControllerDialog.RecordDialog("Jack: WHAT? WHO?", 1.805f),
                                         new UIControllerDialog.RecordDialog("Tommy: No! No! I can't! You don't know him! He's... He's... No. I don't say it. He hits me!", 6.665f),
                                         new UIControllerDialog.RecordDialog("Zed: You've got until three and I cap you! One...", 4.115f),
                                         new UIControllerDialog.RecordDialog("Tommy: Okay. Okay... It's Mr. Martinas. He controls the part of the city", 5.767f)
                                     };
                            // Paired with clip _D7_S6, continuing the numbering of dialog 6 as in
                            // the Russian branch.
                            case 7: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Two, three", 1.233f) };
                            // The embedded quotes are escaped with backslashes so they stay part
                            // of the text passed to the subtitle.
                            case 8: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Jack: What the hell?", 2.235f), new UIControllerDialog.RecordDialog("Zed: I said \"three\"...", 0.912f) };


                            // Two records against the single clip _D8_S1.
                            case 9: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Hey, I heard about him. He owns a factory and a hardware store.", 4.394f), new UIControllerDialog.RecordDialog("Zed: And he really controls the part of the city.", 2.500f) };
                            // Last case of mission 1 in English, index 10, matching DinM[1].
                            case 10: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: You can take his wheels. He doesn't need it anymore.", 2.978f) };
                        } break;
                    }
                case 2:                          
                    {
                        switch (dialog)
                        {


                            // One record shown for 5.324, paired with clip _D1_S1 of mission 3 in
                            // the English sound paths.
                            case 0: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Dude, do you want to get Mr. Martinas? Get in your car and come here", 5.324f) };                            
                            // Thirteen records, matching the Russian count for this index, against
                            // seven clips on the audio side.
                            case 1: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Zed: Drive to the dress store.", 1.325f),
                                         new UIControllerDialog.RecordDialog("Jack: What, do you want to buy a dress?", 2.34f),
                                         new UIControllerDialog.RecordDialog("*LOL*", 1.3f),
                                 new UIControllerDialog.RecordDialog("Zed: Seriously, Martinas is a tough guy.", 2.523f),
                                 new UIControllerDialog.RecordDialog("Zed: We should expertly get down to business, not like with the silencers in the bank.", 4f),
                                 new UIControllerDialog.RecordDialog("Zed: We go not for dresses, but for masks, to cover the conks.", 4.4f),
                                 new UIControllerDialog.RecordDialog("Zed: Dude from the district who works with him and also doesn't like him got me the information", 5.4f),
                                 new UIControllerDialog.RecordDialog("Zed: that Martinas sends his money in collector's cars to the bank today. We will take them.", 6f),
                                 new UIControllerDialog.RecordDialog("Jack: Hum... You mean that they will just give us money?", 4.2f),
                                 new UIControllerDialog.RecordDialog("Jack: And in general, how many cars, how much cash?", 2.919f),
                                 new UIControllerDialog.RecordDialog("Zed: There's a lot of cash, but we'll have to share with one who gave us the info", 4.768f),
                                 new UIControllerDialog.RecordDialog("Zed: and those who detain cars at the traffic lights and they asked for a lot of money!", 5f),
                                 new UIControllerDialog.RecordDialog("Zed: Our goal is not cash, but revenge ... Well, cash!", 4.2f)
                                     };
                            // Four records paired with four clips, as in the Russian branch.
                            case 2: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Zed: Didn't find anything better?", 1.556f),
                                 new UIControllerDialog.RecordDialog("Jack: Normal masks", 0.99f),
                                 new UIControllerDialog.RecordDialog("Zed: Let's change?", 1.005f),
                                 new UIControllerDialog.RecordDialog("Jack: Go on!", 0.837f)
                                     };

                            // Two records against one clip, _D4_S1.
                            case 3: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Zed: We need to block the road that they can't pass.", 3.058f),
                                 new UIControllerDialog.RecordDialog("Zed: They will not be happy to see us. When they start shooting, be ready!",3.8f)
                                     };
                            // One record shown for 2.72 while three clips, _D5_S1 to _D5_S3, are
                            // scheduled for this index.
                            case 4: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Zed: Shoot-'em-up! One of them is behind the truck! Reload!",2.72f)
                                     };


                            case 5: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Zed: Hop on in the truck, we will meet in the port!",2.346f)
                                     };
                            case 6: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Zed: Drive it into the next one!",1.762f)
                                     };
                            case 7: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Zed: Now you should load it on the barge! Get in the crane!",3.423f)
                                     };

                            // A single English record where the Russian list has two; the
                            // subtitles show one line for 5.688 and the audio side plays one clip.
                            case 8: return new UIControllerDialog.RecordDialog[]
                                     { new UIControllerDialog.RecordDialog("Zed: Oh, cool! We ruined one of his territories, but we can't stop! We have to finish the business!",5.688f)
                                     };

                            // Two records shown for 3.673 and then 3, paired with one clip.
                            case 9: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Zed: Dude! Go to the arms store for a shotgun and return fast!",3.673f),
                                         new UIControllerDialog.RecordDialog("Zed: Now is the perfect time to hit Martinas again!", 3f)
                                     };
                            // Two records paired with two clips, _D11_S1 and _D11_S2.
                            case 10: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Zed: His shop. Let's destroy it! This guy will be really mad when he know about it!",4.729f),
                                         new UIControllerDialog.RecordDialog("Zed: Go ahead! We'll destroy everything here! ",2.621f)
                                     };
                            case 11: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Jack: Yes!!!! *Evil laugh* It spreads really cool!", 4.959f) };


                            case 12: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Oh, great! Get out of here, cops will be here soon!", 3.380f) };
                            // Two records paired with clips _D14_S1 and _D14_S2.
                            case 13: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Cop: Drop your guns and hands up!", 3.197f),
                                         new UIControllerDialog.RecordDialog("Zed: Go! Go! Go! Get into or they'll kill us!",3.095f)
                                     };


                            case 14: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Quickly! I know a place, drive to the service station!",2.925f) };
                            // Three records paired with three clips, _D16_S1 to _D16_S3.
                            case 15: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Jack: It was so cool!",3.166f),
                                         new UIControllerDialog.RecordDialog("Zed: I've rubbed my finger on the trigger",2.906f),
                                         new UIControllerDialog.RecordDialog("Zed: Take me home, I need to prepare for the last part of our plan to finish with him.", 5.02f)
                                     };
                            // One English record where the Russian list has two; both languages
                            // schedule the single clip _D17_S1.
                            case 16: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Zed: Hey, are you ready to fry Martinas? Drive to the arms store for a gun, and then come to me.",6.18f)
                                     };

                            // Five English records against six in Russian and three clips in
                            // either language.
                            case 17: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Zed: I found how to get to the factory!",2f),
                                 new UIControllerDialog.RecordDialog("Zed: We'll steal one of his trucks, get the uniform of his employees",4f) ,
                                 new UIControllerDialog.RecordDialog("Zed: and invite them to ride bound in the track",3.818f),
                                 new UIControllerDialog.RecordDialog("Jack: Did you get a bomb?",1.507f),
                                 new UIControllerDialog.RecordDialog("Zed: Yes, but it will blow up after a few minutes and we will have no time to get out of there.",5.603f)
                                     };
                            case 18: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Zed: Get on the roof of that building and cover me!",2.476f)
                                     };


                            case 19: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Jake, do you see me?",1.465f) };
                            // Two records paired with clips _D21_S1 and _D21_S2.
                            case 20: return new UIControllerDialog.RecordDialog[]
                                     {
                                         new UIControllerDialog.RecordDialog("Jack: Yes, I do" ,1.104f),
                                         new UIControllerDialog.RecordDialog("Zed: Look, the guard block my way, take them off!",3.233f)
                                     };
                            // Last English case of mission 2, index 21.
                            case 21: return new UIControllerDialog.RecordDialog[] { new UIControllerDialog.RecordDialog("Zed: Shhhit! Jake, shoot the guards! The bomb will blow up soon.", 4.695f) };



                            // Unknown dialog index of mission 2 in English; control reaches the
                            // break below and then the final return null.
                            default: break;
                        }
                        break;
                    }
                default: break;
            }
        }
        // Reached for every pair without a case, in either language; PlayDialog returns early on
        // this null, and then no audio plays and no callback is scheduled.
        return null;
    }

    /// <summary>
    /// Looks up the clip records of one dialog with the same nested switches and index rules as
    /// GetDialog, returning a new array each time and null for any pair without a case. The array
    /// length need not match the number of text records for the same pair. Each path is written out
    /// in full rather than built by AudPath, and the paths put the language and mission in their
    /// own folders, such as RUS/M_1.
    /// </summary>
    public static RecordDialogAudio[] GetDialogAudio(int mission, int dialog)
    {
        // The language is read from the same flag as in GetDialog, so text and audio for one
        // PlayDialog call come from the same language unless the flag changes between the two
        // lookups.
        if (GLOBAL_STATIC_INFO.RUL)
        {
            switch (mission)
            {
                // Mission 0 in Russian: eleven single-clip dialogs, with file numbers D1 to D11
                // equal to the dialog index plus one.
                case 0:
                    {
                        switch (dialog)
                        {
                            // Each path is handed to the RecordDialogAudio constructor as a
                            // string; PlayDialogAudio later reads the record's audio, time and
                            // isNotPausing fields.
                            case 0: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D1_S1") };
                            case 1: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D2_S1") };
                            case 2: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D3_S1") };
                            case 3: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D4_S1") };
                            case 4: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D5_S1") };
                            case 5: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D6_S1") };
                            case 6: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D7_S1") };
                            case 7: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D8_S1") };
                            case 8: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D9_S1") };
                            case 9: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D10_S1") };
                            // Index 10 is the last mission 0 case, matching DinM[0] of 11.
                            case 10: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_1/RUS_M1_D11_S1") };
                            default: break;
                        } break;
                    }
                case 1:
                    {
                        switch (dialog)
                        {
                            // Two clips in array order; PlayDialogAudio schedules the second one
                            // after the first entry's time value unless that entry has
                            // isNotPausing set.
                            case 0: return new RecordDialogAudio[] 
                                    {
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D1_S1"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D1_S2")
                                    };
                            case 1: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D2_S1") };
                            // The first entry passes 3.979 as an extra constructor argument; the
                            // English list for the same index passes no number.
                            case 2: return new RecordDialogAudio[] {
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D3_S1",3.979f),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D3_S2")
                                     };
                            case 3: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D4_S1") };
                            case 4: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D5_S1") };
                            case 5: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D6_S1") };
                            // The first and last entries pass 5.551 and 4.984, the same numbers
                            // given as durations to the first and last text records of this
                            // dialog.
                            case 6: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S1",5.551f),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S2"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S3"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S4"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S5",4.984f) };
                            // Dialog index 7 uses file _D7_S6, continuing the set of dialog 6, so
                            // from here the file numbers of mission 1 no longer follow the dialog
                            // index plus one.
                            case 7: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S6") };
                            // Two clips, _D7_S7 and _D7_S8, closing the set shared by dialogs 6 to
                            // 8.
                            case 8: return new RecordDialogAudio[] {  new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S7"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D7_S8")  };
                            // Dialog index 9 maps to D8 and index 10 to D9, one behind the pattern
                            // of mission 0.
                            case 9: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D8_S1") };
                            case 10: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_2/RUS_M2_D9_S1") };
                            default: break;
                        } break;
                    }
                // Mission 2 in Russian: 22 dialogs whose file numbers are always the dialog index
                // plus one, D1 to D22.
                case 2:
                    {
                        switch (dialog)
                        {
                            case 0: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D1_S1") };
                            // The third entry passes true as an extra constructor argument, the
                            // only bool argument in this class, and the same position is used in
                            // the English list.
                            case 1: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D2_S1"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D2_S2"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D2_S3",true), 
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D2_S4"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D2_S5"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D2_S6"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D2_S7")
                                     };
                            // Four clips for this index; without isNotPausing set on an entry,
                            // each one starts after the previous entry's time value.
                            case 2: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D3_S1"),
                                                                     new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D3_S2"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D3_S3"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D3_S4")
                                   };
                                           
                            case 3: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D4_S1")
                                   };
                            // Three clips for this index while the text side has one record, so
                            // the audio can keep playing after the subtitle has ended.
                            case 4: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D5_S1"),
                                    new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D5_S2"),
                                    new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D5_S3")
                                   };

                            case 5: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D6_S1")
                                   };
                            case 6: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D7_S1")
                                   };
                            case 7: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D8_S1")
                                   };

                            case 8: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D9_S1")
                                   };
                            case 9: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D10_S1")
                                   };
                            // Two clips, D11_S1 and D11_S2, one per text record of the same index.
                            case 10: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D11_S1"),
                                    new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D11_S2")};
                            case 11: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D12_S1")
                                   };


                            case 12: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D13_S1")
                                   };
                            // Two clips matching the two text records of index 13.
                            case 13: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D14_S1"),
                                    new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D14_S2") };


                            case 14: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D15_S1")
                                   };
                            // Three clips matching three text records of index 15.
                            case 15: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D16_S1")
                                    , new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D16_S2")
                                    ,new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D16_S3")
                                   };
                            case 16: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D17_S1")
                                   };
                            // Three clips for index 17, against six Russian text records.
                            case 17: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D18_S1"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D18_S2"),
                                        new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D18_S3")};
                            case 18: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D19_S1")
                                   };


                            case 19: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D20_S1")
                                   };
                            case 20: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D21_S1")
                                    , new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D21_S2")
                                   };
                            // Last Russian audio case, index 21, mapped to D22.
                            case 21: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/RUS/M_3/RUS_M3_D22_S1")
                                   };



                            // An unknown dialog index leaves the inner switch here and the break
                            // below leaves the mission switch, ending in the final return null.
                            default: break;
                        }
                        break;
                    }
                // A mission index outside 0 to 2 lands here and the method returns null.
                default: break;
            }
        }
        else
        {
            // English audio keeps the same dialog-to-file mapping as the Russian one, including
            // the shared D7 set in mission 1, with ENG in place of RUS in folder and file names.
            switch (mission)
            {
                case 0:
                    {
                        switch (dialog)
                        {
                            // Mission 0 in English: eleven single-clip dialogs, file numbers equal
                            // to the dialog index plus one.
                            case 0: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D1_S1") };
                            case 1: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D2_S1") };
                            case 2: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D3_S1") };
                            case 3: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D4_S1") };
                            case 4: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D5_S1") };
                            case 5: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D6_S1") };
                            case 6: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D7_S1") };
                            case 7: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D8_S1") };
                            case 8: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D9_S1") };
                            case 9: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D10_S1") };
                            case 10: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_1/ENG_M1_D11_S1") };
                            default: break;
                        } break;
                    }
                case 1:
                    {
                        switch (dialog)
                        {
                            // Two clips for index 0, matching the two text records.
                            case 0: return new RecordDialogAudio[] 
                                    {
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D1_S1"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D1_S2")
                                    };
                            case 1: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D2_S1") };
                            // No extra number is passed here, where the Russian list passes 3.979
                            // with its first clip.
                            case 2: return new RecordDialogAudio[] {  new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D3_S1"),
                                                                      new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D3_S2")};
                            case 3: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D4_S1") };
                            case 4: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D5_S1") };
                            case 5: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D6_S1") };
                            // Five clips for index 6 with no extra arguments, where the Russian
                            // list passes numbers with the first and last.
                            case 6: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S1"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S2"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S3"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S4"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S5") };
                            // As in Russian, index 7 uses _D7_S6 from the set started by dialog 6.
                            case 7: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S6") };
                            // Clips _D7_S7 and _D7_S8 for index 8, paired with the two text
                            // records.
                            case 8: return new RecordDialogAudio[] {  new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S7"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D7_S8")  };
                            case 9: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D8_S1") };
                            // Last English case of mission 1, index 10, mapped to D9.
                            case 10: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_2/ENG_M2_D9_S1") };
                            default: break;
                        } break;
                    }
                case 2:
                    {
                        switch (dialog)
                        {
                            case 0: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D1_S1") };
                            // Seven clips with the extra true argument on the third, in the same
                            // position as the Russian list.
                            case 1: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D2_S1"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D2_S2"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D2_S3",true),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D2_S4"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D2_S5"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D2_S6"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D2_S7")     };
                            // Four clips for index 2, matching the four text records.
                            case 2: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D3_S1"),
                                                                    new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D3_S2"),
                                                                    new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D3_S3"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D3_S4")};
                                           
                            case 3: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D4_S1")
                                   };
                            // Three clips against one text record for index 4, as in Russian.
                            case 4: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D5_S1"),
                                    new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D5_S2"),
                                    new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D5_S3")
                                   };

                            case 5: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D6_S1")
                                   };
                            case 6: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D7_S1")
                                   };
                            case 7: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D8_S1")
                                   };

                            case 8: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D9_S1")
                                   };
                            case 9: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D10_S1")
                                   };
                            case 10: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D11_S1"),
                                    new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D11_S2")};
                            case 11: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D12_S1")
                                   };


                            case 12: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D13_S1")
                                   };
                            // Two clips matching the two text records of index 13.
                            case 13: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D14_S1"),
                                    new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D14_S2") };


                            case 14: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D15_S1")
                                   };
                            // Three clips matching three text records of index 15.
                            case 15: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D16_S1")
                                    , new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D16_S2")
                                    ,new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D16_S3")
                                   };
                            case 16: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D17_S1")
                                   };
                            // Three clips for index 17, against five English text records.
                            case 17: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D18_S1"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D18_S2"),
                                        new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D18_S3")};
                            case 18: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D19_S1")
                                   };


                            case 19: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D20_S1")
                                   };
                            case 20: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D21_S1")
                                    , new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D21_S2")
                                   };
                            // Last English audio case, index 21, mapped to D22.
                            case 21: return new RecordDialogAudio[] { new RecordDialogAudio("Missions/MissionSounds/ENG/M_3/ENG_M3_D22_S1")
                                   };



                            // An unknown dialog index ends up at the final return null through the
                            // break below.
                            default: break;
                        }
                        break;
                    }
                default: break;
            }
        }
        // Reached for any pair without a case; PlayDialogAudio receives this null from PlayDialog
        // and stops after logging.
        return null;
    }

    /// <summary>
    /// Schedules every clip of a dialog on TimerController at a running offset and, when a callback
    /// is given, schedules it at the offset reached after the last entry. Example with three
    /// entries of time 2.0, 1.5 and 3.0: clips start at 0, 2.0 and 3.5, and the callback at 6.5. If
    /// the second entry has isNotPausing set, the third also starts at 2.0 and the callback at 5.0.
    /// </summary>
    public static void PlayDialogAudio(RecordDialogAudio[] aus, System.Action callback = null, bool isMacro = false)
    {
        // A null or empty array returns before anything is scheduled, so the callback is not
        // scheduled either and a caller waiting on it will not be called back.
        if (aus == null || aus.Length == 0)
        {
            Debug.Log("Empty Dialog");
            return;
        }
        // Running offset passed to AddTimer; it grows only by the time of entries that pause, so
        // the first clip is always scheduled at 0.
        float curTime = 0;
        // Every entry is scheduled at once in this loop; the clips sound later, as their timers
        // fire.
        for (int i = 0; i < aus.Length; i++)
        {
            RecordDialogAudio cur = aus[i];
            // The clip is copied into a local declared inside the loop so each lambda captures its
            // own clip. Capturing aus[i] would tie every delayed call to the index the loop left
            // behind.
            AudioClip tempau = cur.audio;
            // The player's position is read when the timer fires, not when the clip is scheduled,
            // so each line sounds where the player is at that moment. isMacro is passed to the
            // timer and also picks 4 instead of 0 as the priority given to PlaySoundAtPosition.
            TimerController.Instance.AddTimer(curTime, () => AudioController.PlaySoundAtPosition(tempau,
                Player.CurrentObjectPlayerControl.position, isMacro ? 4 : 0), isMacro);

            // An entry with isNotPausing set does not move the offset, so the next clip is
            // scheduled at the same offset and the two play over each other.
            if (!cur.isNotPausing)
            {
                // The amount added is the entry's own time field, not the duration of the matching
                // text record, so audio and subtitles keep separate schedules.
                curTime += cur.time;
            }
        }
        // The callback is scheduled with the two-argument AddTimer, without the isMacro flag given
        // to the clip timers.
        if (callback != null)
        {
            // Because the offset after the loop includes the time of the last pausing entry, the
            // callback fires when that entry's time has passed rather than when the last clip
            // starts.
            TimerController.Instance.AddTimer(curTime, callback);
        }
    }

    /// <summary>
    /// Plays one clip at the player's current position, calling PlaySoundAtPosition without the
    /// priority argument that PlayDialogAudio passes.
    /// </summary>
    private static void ShamePlayAudioPlz(AudioClip au)
    {
        AudioController.PlaySoundAtPosition(au,
               Player.CurrentObjectPlayerControl.position);
    }
    /// <summary>
    /// Plays one dialog by sending its texts and durations to the subtitle panel and its clips to
    /// PlayDialogAudio, both started in the same call. Example: m = 1, d = 6 gives five text
    /// records and five clips. The callback is tied only to the audio schedule, so it fires after
    /// the last clip's time and not when the subtitles end.
    /// </summary>
    public static void PlayDialog(int m, int d, System.Action callback = null, bool isMacro = false)
    {
        // The text lookup decides whether anything plays: a null result here stops the call before
        // the audio lookup is made.
        var dlg = GetDialog(m, d);
        // Nothing is shown, played or scheduled on this path, so a callback passed in is never
        // called.
        if (dlg == null)
        {
            return;
        }
        // Builds two parallel arrays of equal length, one string and one duration per record, in
        // the form ManualShow takes.
        var lnt = dlg.Length;
        string[] strs = new string[lnt];
        float[] times = new float[lnt];
        // Record order is kept, so strs[i] and times[i] always describe the same line.
        for (int i = 0; i < lnt; i++)
        {
            strs[i] = dlg[i].text;
            times[i] = dlg[i].time;

        }
        // The audio is fetched with the same pair; if it returns null, the subtitles still show
        // but PlayDialogAudio logs "Empty Dialog" and the callback is not scheduled.
        PlayDialogAudio(GetDialogAudio(m, d), callback,isMacro);
        
        // The subtitles are shown after the audio timers are scheduled; ManualShow receives the
        // same isMacro flag as the clip timers.
        UIControllerDialog.I.ManualShow(strs, times, isMacro);
    }
}
