namespace Assets.Scripts.Model.Mechanisms
{
    /// <summary>
    /// Тип робота.
    /// </summary>
    public enum RobotType
    {
        /// <summary>
        /// Неизвестный тип.
        /// </summary>
        Unknown,
        /// <summary>
		/// ABB
		/// </summary>
		Abb,
        /// <summary>
		/// AUBO Robotics
		/// </summary>
		Aubo,
        /// <summary>
		/// CLOOS
		/// </summary>
		Cloos,
        /// <summary>
		/// COMAU
		/// </summary>
		Comau,
        /// <summary>
		/// CRP
		/// </summary>
		CRP,
        /// <summary>
		/// DENSO
		/// </summary>
		Denso,
        /// <summary>
		/// EPSON
		/// </summary>
		Epson,
        /// <summary>
        /// Estun Automation
        /// </summary>
        Estun,
        /// <summary>
		/// EVER
		/// </summary>
		Ever,
        /// <summary>
        /// FANUC
        /// </summary>
        Fanuc,
        /// <summary>
        /// Hiwin Robot
        /// </summary>
        Hiwin,
        /// <summary>
		/// Hyundai Robot
		/// </summary>
		Hyundai,
        /// <summary>
		/// KAWASAKI
		/// </summary>
		Kawasaki,
        /// <summary>
		/// KUKA
		/// </summary>
		Kuka,
        /// <summary>
		/// MANUTEC
		/// </summary>
		Manutec,
        /// <summary>
		/// MITSUBISHI
		/// </summary>
		Mitsubishi,
        /// <summary>
		/// YASKAWA/MOTOMAN
		/// </summary>
		Motoman,
        /// <summary>
		/// NACHI
		/// </summary>
		Nachi,
        /// <summary>
		/// Newker
		/// </summary>
		Newker,
        /// <summary>
		/// OTC-DAIHEN
		/// </summary>
		OTC_Daihen,
        /// <summary>
		/// PANASONIC
		/// </summary>
        Panasonic,
        /// <summary>
		/// STAÙBLI
		/// </summary>
		Staubli,
        /// <summary>
        /// SunLiFia
        /// </summary>
        SunLiFia,
        /// <summary>
		/// TOSHIBA
		/// </summary>
		Toshiba,
        /// <summary>
        /// Turin
        /// </summary>
        Turin,
        /// <summary>
		/// Универсальный.
		/// </summary>
		Universal
    }
}
