/*
 * Maps progress within one of three stages onto an overall percentage. SetStage resets the counts,
 * Catch grows the expected total and Count advances the finished count.
 */
namespace PritaRex.InpCore
{
    struct ProgressCounter
    {
        public void SetStage(TProgressStage stage)
        {
            curStage = stage;
            Clear();
        }
        public void Clear()
        {
            current = 0;
            // Starting at 1 keeps GetProgress from dividing by zero.
            total = 1;
        }
        public void Catch(long count) //вызывается для каждого потока вложенного в контекст  и каждого объекта в потоке
        {
            total += count;
        }
        public void Count()
        {
            ++current;
        }
        public float GetProgress()
        {
            // Stage i spans stagePercents[i] to [i+1], so its value must be 0 to 2. For example,
            // stage 1 with current 45 and total 100 gives 5 + 90*45/100 = 45.5.
            float dP = stagePercents[(int)curStage];
            float dS = stagePercents[(int)(curStage + 1)] - dP;
            return dP + dS * current / total;
        }

        long current;
        long total;
        readonly static float[] stagePercents = { 0f, 5f, 95f, 100f };
        TProgressStage curStage;
    }
}
