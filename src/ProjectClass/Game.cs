namespace IslamicPrayerTimes.ProjectClass
{
    /// <summary>
    /// The Qibla angle that the gauge shows; the gauge binds its pointer to Score.
    /// </summary>
    public class Game
    {
        private double score_;
        public double Score { get { return score_; } set { score_ = value; } }

        public Game(double score)
        {
            Score = score;
        }
    }
}
