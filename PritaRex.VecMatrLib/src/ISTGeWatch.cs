using PritaRex.STDefLib;
using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Interface for the client GeWatch package
  /// </summary>
  [ComVisible(true)]
  public interface ISTGeWatchClient : ISTGeWatch
  {
    /// <summary>
    /// Is client running
    /// </summary>
    /// <returns>TRUE if client is running</returns>
    bool IsRunning();

    /// <summary>
    /// Tries to start application with default name
    /// </summary>
    /// <returns></returns>
    bool Run();

    /// <summary>
    /// Tries to start application with specified name
    /// </summary>
    /// <param name="GeWatchPath"></param>
    /// <returns></returns>
    bool Run(string GeWatchPath);

    /// <summary>
    /// Saves object to default named objectwith
    /// </summary>
    /// <param name="obj"></param>
    void Watch(ISTGeWatchable obj);

    /// <summary>
    /// Saves object to spesified name
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="name"></param>
    void Watch(ISTGeWatchable obj, string name);
  }

  /// <summary>
  /// General interface to make GeWatch client
  /// </summary>
  [ComVisible(true)]
  public interface ISTGeWatch
  {
    /// <summary>
    /// open object
    /// </summary>
    /// <param name="Identifier">внешний идентификатора объекта (с расширением, если требуется что-то сделать при его закрытие)</param>
    /// <returns>TRUE если успешно</returns>
    bool OpenObject(string Identifier);

    /// <summary>
    /// open object
    /// </summary>
    /// <param name="Identifier">внешний идентификатора объекта (с расширением, если требуется что-то сделать при его закрытие)</param>
    /// <param name="ReWrite">если true то принудительно очистит существующий объект, иначе добавит в существующий объект с таким именем</param>
    /// <returns>TRUE если успешно</returns>
    bool OpenObject(string Identifier, bool ReWrite);

    /// <summary>
    /// close object
    /// </summary>
    void CloseObject();

    /// <summary>
    /// begin curve
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <param name="Name">Name of curve</param>
    void StartCurve(double x, double y, string Name);

    /// <summary>
    /// stop curve
    /// </summary>
    /// <param name="IsClosed">True, если замкнутая</param>
    void StopCurve(bool IsClosed);

    /// <summary>
    /// curve to point
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    void CutTo(double x, double y);

    /// <summary>
    /// curve to arc
    /// </summary>
    /// <param name="x">Endpoint.x</param>
    /// <param name="y">Endpoint.y</param>
    /// <param name="xc">Centerpoint.x</param>
    /// <param name="yc">Centerpoint.y</param>
    /// <param name="r">Radius</param>
    void ArcTo(double x, double y, double xc, double yc, double r);

    /// <summary>
    /// Point
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <param name="Name">Name</param>
    void Point(double x, double y, string Name);

    /// <summary>
    /// Arrow
    /// </summary>
    /// <param name="x">Start point.x</param>
    /// <param name="y">Start point.y</param>
    /// <param name="tx">Direction vector.x</param>
    /// <param name="ty">Direction vector.y</param>
    /// <param name="Name">Name</param>
    void Arrow(double x, double y, double tx, double ty, string Name);

    /// <summary>
    /// Rectangle (box)
    /// </summary>
    /// <param name="xMin">Upper left corner of box x</param>
    /// <param name="yMin">Upper left corner of box y</param>
    /// <param name="xMax">Lower right corner of box x</param>
    /// <param name="yMax">Lower right corner of box y</param>
    /// <param name="Name">Name</param>
    void Box(double xMin, double yMin, double xMax, double yMax, string Name);

    /// <summary>
    /// сохраняет в таблице свойства значения
    /// </summary>
    /// <param name="Name">имя свойства</param>
    /// <param name="Value">значение свойства</param>
    void SetProperty(string Name, double Value);

    /// <summary>
    /// Устанавливает формат текущего объекта
    /// </summary>
    /// <param name="Attribute">Какой атрибут устанавливать (LineColor,..)</param>
    /// <param name="Value">Значение атрибута</param>
    void SetFormat(int Attribute, int Value);

    /// <summary>
    /// очистить текущий объект
    /// </summary>
    void Clear();

    /// <summary>
    /// очистить текущий объект, без отркытия
    /// </summary>
    void ClearImmediate();

    /// <summary>
    /// линия
    /// </summary>
    /// <param name="x1">Start point.x</param>
    /// <param name="y1">Start point.y</param>
    /// <param name="x2">End point.x</param>
    /// <param name="y2">End point.y</param>
    /// <param name="Name">Name</param>
    void Line(double x1, double y1, double x2, double y2, string Name);

    /// <summary>
    /// Крульг
    /// </summary>
    /// <param name="xc">Center point.x</param>
    /// <param name="yc">Center point.y</param>
    /// <param name="r">Radius</param>
    /// <param name="Name">name</param>
    void Circle(double xc, double yc, double r, string Name);

    /// <summary>
    /// Дуга
    /// </summary>
    /// <param name="x1">Start point.x</param>
    /// <param name="y1">Start point.y</param>
    /// <param name="x2">End point.x</param>
    /// <param name="y2">End point.y</param>
    /// <param name="xc">Center point.x</param>
    /// <param name="yc">Center point.y</param>
    /// <param name="r">Radius</param>
    /// <param name="Name">Name</param>
    void Arc(double x1, double y1, double x2, double y2, double xc, double yc, double r, string Name);

    /// <summary>
    /// Цвет линии
    /// </summary>
    /// <param name="Value">Цвет</param>
    void LineColor(int Value);

    /// <summary>
    /// Ширина линии
    /// </summary>
    /// <param name="Value">Ширина</param>
    void LineWidth(int Value);

    /// <summary>
    /// Сплайновая кривая
    /// </summary>
    /// <param name="p">Начальная точка</param>
    void StartCurve3d(T3DPoint p);

    /// <summary>
    /// Сплайновая кривая
    /// </summary>
    /// <param name="p">Начальная точка</param>
    /// <param name="Name">Наименование</param>
    void StartCurve3d(T3DPoint p, string Name);

    /// <summary>
    /// Сплайновая кривая
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <param name="z">z</param>
    /// <param name="Name">Наименование</param>
    void StartCurve3d(double x, double y, double z, string Name);

    /// <summary>
    /// Завершает сплайновую кривую
    /// </summary>
    /// <param name="IsClosed">True, если замкнутая кривая</param>
    void StopCurve3d(bool IsClosed);

    /// <summary>
    /// Добавить в сплайновую кривую алиний к точке
    /// </summary>
    /// <param name="p">точка</param>
    void CutTo3d(T3DPoint p);

    /// <summary>
    /// Добавить в сплайновую кривую линию к точке
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <param name="z">z</param>
    void CutTo3d(double x, double y, double z);

    /// <summary>
    /// Добавить в сплайновую кривую дугу
    /// </summary>
    /// <param name="endP">Конечная точка дуги</param>
    /// <param name="centerP">Точка центра</param>
    /// <param name="planeNormal">Нормаль к плоскости дуга</param>
    /// <param name="radius">Радиус дуги</param>
    void ArcTo3d(T3DPoint endP, T3DPoint centerP, T3DPoint planeNormal, double radius);

    /// <summary>
    /// Добавить в сплайновую кривую дугу
    /// </summary>
    /// <param name="middleP">Средняя точка дуги</param>
    /// <param name="endP">Конечная точка дуги</param>
    void ArcTo3d(T3DPoint middleP, T3DPoint endP);

    /// <summary>
    /// Точка
    /// </summary>
    /// <param name="p">Координаты точки</param>
    /// <param name="Name">Наименование</param>
    void Point3d(T3DPoint p, string Name);

    /// <summary>
    /// Точка
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <param name="z">z</param>
    /// <param name="Name">Наименование</param>
    void Point3d(double x, double y, double z, string Name);

    /// <summary>
    /// Стрелка
    /// </summary>
    /// <param name="x">Координата x начала</param>
    /// <param name="y">Координата y начала</param>
    /// <param name="z">Координата z начала</param>
    /// <param name="tx">Направление х</param>
    /// <param name="ty">Напрвление y</param>
    /// <param name="tz">Напрвление z</param>
    /// <param name="Name">Шаблон</param>
    void Arrow3d(double x, double y, double z, double tx, double ty, double tz, string Name);

    /// <summary>
    /// Стрелка
    /// </summary>
    /// <param name="p">Координаты начала стрелки</param>
    /// <param name="tn">Направление</param>
    /// <param name="Name">Шаблон</param>
    void Arrow3d(T3DPoint p, T3DPoint tn, string Name);

    /// <summary>
    /// Система координат
    /// </summary>
    /// <param name="cs">Матрица системы координат</param>
    /// <param name="Name">Наименование</param>
    void CoordSys(T3DMatrix cs, string Name);

    /// <summary>
    /// Система координат
    /// </summary>
    /// <param name="cs">Матрица системы координат</param>
    /// <param name="length">Величина оснований системы координат</param>
    /// <param name="Name">Наименование</param>
    void CoordSys(T3DMatrix cs, double length, string Name);

    /// <summary>
    /// Набор треугольников
    /// </summary>
    void StartTriangles();

    /// <summary>
    /// Вершина
    /// </summary>
    /// <param name="x">х</param>
    /// <param name="y">y</param>
    /// <param name="z">z</param>
    void AddTriangleVertex(double x, double y, double z);

    /// <summary>
    /// нормаль к вершине
    /// </summary>
    /// <param name="x">x</param>
    /// <param name="y">y</param>
    /// <param name="z">z</param>
    void SetVertexNormal(double x, double y, double z);

    /// <summary>
    /// Завершает набор треугольников
    /// </summary>
    void CloseTriangles();

    /// <summary>
    /// Куб
    /// </summary>
    /// <param name="xMin">x1</param>
    /// <param name="yMin">y1</param>
    /// <param name="zMin">z1</param>
    /// <param name="xMax">x2</param>
    /// <param name="yMax">y2</param>
    /// <param name="zMax">z2</param>
    void Cube(double xMin, double yMin, double zMin, double xMax, double yMax, double zMax);

    /// <summary>
    /// Система координат
    /// </summary>
    /// <param name="M">Матрица</param>
    void SetObjectLCS(T3DMatrix M);

    /// <summary>
    /// Начало поличигона
    /// 0 Lines    In OpenGL - GL_LINES
    /// 1 LineStrip In OpenGL - GL_LINE_STRIP
    ///	2 LineLoop In OpenGL - GL_LINE_LOOP
    /// 3 Triangles In OpenGL - GL_TRIANGLES
    ///	4 TriangleStrip In OpenGL - GL_TRIANGLE_STRIP
    /// 5	TriangleFan In OpenGL - GL_TRIANGLE_FAN
    ///	6	Quads In OpenGL - GL_QUADS
    ///	7	QuadStrip In OpenGL - GL_QUAD_STRIP
    ///	8	Polygon In OpenGL - GL_POLYGON
    /// </summary>
    /// <param name="pType">тип</param>
    void glBegin(int pType);

    /// <summary>
    /// Конец
    /// </summary>
    void glEnd();

    /// <summary>
    /// Вершина
    /// </summary>
    /// <param name="p">Координаты вершины</param>
    void glVertex(T3DPoint p);

    /// <summary>
    /// Нормаль вершины
    /// </summary>
    /// <param name="p">кординаты нормали вершины</param>
    void glNormal(T3DPoint p);

    /// <summary>
    /// Возможность выбора
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    bool GetFlag(string name);
  }
}
