namespace Assets.Scripts.Model.OSD
{
    /// <summary>
    /// Коды файлов обмена объектом на OpenGL.
    /// </summary>
    public enum OGLFileCode
    {
        /// <summary>
        /// Begin.
        /// </summary>
        ofcBegin = 0,
        /// <summary>
        /// End.
        /// </summary>
        ofcEnd = 1,
        /// <summary>
        /// Вектор нормали.
        /// </summary>
        ofcNormal = 2,
        /// <summary>
        /// Вершина.
        /// </summary>
        ofcVertex = 3,
        /// <summary>
        /// Цвет.
        /// </summary>
        ofcColor = 4,
        /// <summary>
        /// Переключение по типу отрисовки.
        /// </summary>
        ofcShadeWireMode = 5,
        /// <summary>
        /// Коробка.
        /// </summary>
        ofcBox = 6,
        /// <summary>
        /// Матрица.
        /// </summary>
        ofcMatrix = 7,
        /// <summary>
        /// Привязка к точке.
        /// </summary>
        ofcAddSnapPoint = 8,
        /// <summary>
        /// Привязка к линии.
        /// </summary>
        ofcAddSnapLine = 9,
        /// <summary>
        /// Привязка к дуге.
        /// </summary>
        ofcAddSnapArc = 10
    };
}
