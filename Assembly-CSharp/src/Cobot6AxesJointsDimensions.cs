using UnityEngine;

/// <summary>
/// Класс для 6осевого моторизованного стола
/// </summary>
public class Cobot6AxesJointsDimensions : JointsDimensions
{
    // Дистанция от линии стола до линии размерности
    private readonly float DeltaDimensionLine = 20f;

    /// <summary>
    /// Dimension lines are instantiated from this prefab in Start; they must carry a DimensionLine
    /// component, since each one is wired to OnCaptionEdited.
    /// </summary>
    public DimensionLine DimensionLinePrefab;
    public GameObject SolidLinePrefab;

    // Ссылки на гизмоны (которые заассайнятся после создания)
    public GameObject Joint_1;
    public GameObject Joint_2;
    public GameObject Joint_3;
    public GameObject Joint_4;
    public GameObject Joint_5;
    public GameObject Joint_6;

    #region Private fields

    // Последние координаты суставов
    private Vector3 LastJ1_Pos;
    private Vector3 LastJ2_Pos;
    private Vector3 LastJ3_Pos;
    private Vector3 LastJ4_Pos;
    private Vector3 LastJ5_Pos;
    private Vector3 LastJ6_Pos;

    // Сплошные линии соединяющие суставы с линией стола

    // Для сустава 1
    private GameObject MainSolidLineA1Y;
    private GameObject MainSolidLineA1X;

    // Для сустава 2
    private GameObject MainSolidLineA2Y;
    private GameObject MainSolidLineA2X;

    // Для сустава 3
    private GameObject MainSolidLineA3Y;
    private GameObject MainSolidLineA3X;

    // Для сустава 4
    private GameObject MainSolidLineA4Y_1;
    private GameObject MainSolidLineA4Y_2;
    private GameObject MainSolidLineA4X;

    // Для сустава 5
    private GameObject MainSolidLineA5Y;

    // Для сустава 6
    private GameObject MainSolidLineA6Y;
    private GameObject MainSolidLineA6X;


    // Линии с размерностью
    private DimensionLine DimLineA12X;
    private DimensionLine DimLineA12Y;
    private DimensionLine DimLineA23Y;
    private DimensionLine DimLineA34X;
    private DimensionLine DimLineA34Y;
    private DimensionLine DimLineA45X;
    private DimensionLine DimLineA46Y;
    private DimensionLine DimLineA56X;

    // Создавать все объекты только после инициализации всех суставов
    private bool IsInitialized = false;

    #endregion

    /// <summary>
    /// Indices 1..6 map to Joint_1..Joint_6; any other index is ignored without error, so the joint
    /// stays unassigned.
    /// </summary>
    public override void AssignJoint(GameObject joint, int idx)
    {
        switch (idx)
        {
            case 1:
                Joint_1 = joint;
                break;
            case 2:
                Joint_2 = joint;
                break;
            case 3:
                Joint_3 = joint;
                break;
            case 4:
                Joint_4 = joint;
                break;
            case 5:
                Joint_5 = joint;
                break;
            case 6:
                Joint_6 = joint;
                break;
        }
    }

    /// <summary>
    /// All solid and dimension lines are created before IsInitialized is set, so RedrawAll cannot
    /// touch a null line.
    /// </summary>
    private void Start()
    {
        MainSolidLineA1Y = Instantiate(SolidLinePrefab, transform);
        MainSolidLineA2Y = Instantiate(SolidLinePrefab, transform);

        MainSolidLineA1X = Instantiate(SolidLinePrefab, transform);
        MainSolidLineA2X = Instantiate(SolidLinePrefab, transform);

        MainSolidLineA3Y = Instantiate(SolidLinePrefab, transform);
        MainSolidLineA3X = Instantiate(SolidLinePrefab, transform);

        MainSolidLineA4Y_1 = Instantiate(SolidLinePrefab, transform);
        MainSolidLineA4Y_2 = Instantiate(SolidLinePrefab, transform);
        MainSolidLineA4X = Instantiate(SolidLinePrefab, transform);

        MainSolidLineA5Y = Instantiate(SolidLinePrefab, transform);

        MainSolidLineA6X = Instantiate(SolidLinePrefab, transform);
        MainSolidLineA6Y = Instantiate(SolidLinePrefab, transform);

        // IsNegative is set on A12X, A45X and A56X only, so their captions show the negated X
        // difference, and an edited value is negated back before it moves the joint.
        DimLineA12X = Instantiate(DimensionLinePrefab, transform);
        // Arrowheads keep the axis from the last SetNewPositions call on zoom, instead of guessing
        // it from the endpoints.
        DimLineA12X.DisableConeAxisChangingOnScale = true;
        DimLineA12X.IsNegative = true;

        DimLineA12Y = Instantiate(DimensionLinePrefab, transform);
        DimLineA12Y.DisableConeAxisChangingOnScale = true;
        DimLineA23Y = Instantiate(DimensionLinePrefab, transform);
        DimLineA23Y.DisableConeAxisChangingOnScale = true;
        DimLineA34X = Instantiate(DimensionLinePrefab, transform);
        DimLineA34X.DisableConeAxisChangingOnScale = true;
        DimLineA34Y = Instantiate(DimensionLinePrefab, transform);
        DimLineA34Y.DisableConeAxisChangingOnScale = true;
        DimLineA45X = Instantiate(DimensionLinePrefab, transform);
        DimLineA45X.DisableConeAxisChangingOnScale = true;
        DimLineA45X.IsNegative = true;
        DimLineA46Y = Instantiate(DimensionLinePrefab, transform);
        DimLineA46Y.DisableConeAxisChangingOnScale = true;
        DimLineA56X = Instantiate(DimensionLinePrefab, transform);
        DimLineA56X.DisableConeAxisChangingOnScale = true;
        DimLineA56X.IsNegative = true;

        SetNames();

        // Each edited caption moves the second joint of its pair along the axis the line measures;
        // the first joint stays fixed.
        DimLineA12X.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(Joint_1, Joint_2, value, SnapAxis.X);
        };
        DimLineA12Y.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(Joint_1, Joint_2, value, SnapAxis.Y);
        };
        DimLineA23Y.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(Joint_2, Joint_3, value, SnapAxis.Y);
        };
        DimLineA34X.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(Joint_3, Joint_4, value, SnapAxis.X);
        };
        DimLineA34Y.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(Joint_3, Joint_4, value, SnapAxis.Y);
        };
        DimLineA45X.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(Joint_4, Joint_5, value, SnapAxis.X);
        };
        DimLineA46Y.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(Joint_4, Joint_6, value, SnapAxis.Y);
        };
        DimLineA56X.GetComponent<DimensionLine>().OnCaptionEdited += (value) => {
            ChangeDistanceSecondJoint(Joint_5, Joint_6, value, SnapAxis.X);
        };

        // Set last, so an Update that runs before Start has finished does not redraw into missing
        // lines.
        IsInitialized = true;
    }

    /// <summary>
    /// Redraws only when some assigned joint differs from its cached position; any such change
    /// redraws every pair, not just the moved one.
    /// </summary>
    private void Update()
    {
        // Если хотя бы 1 гизмон сдвинулся - то перерисоватьв се
        if ((Joint_1 != null && Joint_1.transform.position != LastJ1_Pos)
            || (Joint_2 != null && Joint_2.transform.position != LastJ2_Pos)
            || (Joint_3 != null && Joint_3.transform.position != LastJ3_Pos)
            || (Joint_4 != null && Joint_4.transform.position != LastJ4_Pos)
            || (Joint_5 != null && Joint_5.transform.position != LastJ5_Pos)
            || (Joint_6 != null && Joint_6.transform.position != LastJ6_Pos))
        {
            // RedrawAll reads all six joints, so every joint must be assigned by the time any one
            // moves after Start, or this throws.
            RedrawAll();
        }
    }

    // Пересчитать все линии размерности суставов 1-6
    private void RedrawAll()
    {
        // Update can fire before Start has created the lines.
        if (!IsInitialized) return;
        // The order matters for the cache: A45, A46 and A56 also write LastJ4/5/6, and the last
        // writer wins. All read the same frame's positions, so the final cache matches this frame.
        RedrawA12();
        RedrawA23();
        RedrawA34();
        RedrawA45();
        RedrawA46();
        RedrawA56();
    }

    // Перересовка размерностей между суставом 1 и суставом 2
    private void RedrawA12()
    {
        // The X lines hang YDelta below joint 1, and the Y lines sit XDelta left of joint 2. With
        // A1.y = 500 and A2.x = 800, the X dimension sits at y = 500 - 150 + 20 = 370, and the Y
        // dimension at x = 800 - 300 + 20 = 520.
        int XDelta = 300;
        int YDelta = 150;

        Vector3 ABS_A1 = Joint_1.transform.position;
        Vector3 ABS_A2 = Joint_2.transform.position;

        // вертикальная линия к сустав 1 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA1Y,
            V3_YX_NewY(ABS_A1, ABS_A1.y - YDelta), ABS_A1, ABS_A1);
        // Горизонтальная линия до сустава 1 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA1X,
            V3_YX_NewX(ABS_A1, ABS_A2.x - XDelta), ABS_A1, ABS_A1);

        // вертикальная линия к сустав 2 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA2Y,
            V3_YX_NewY(ABS_A2, ABS_A1.y - YDelta), ABS_A2, ABS_A2);
        // Горизонтальная линия до сустава 2 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA2X,
            V3_YX_NewX(ABS_A2, ABS_A2.x - XDelta), ABS_A2, ABS_A2);

        // Линия размерности между суставом 1 и суставом 2 по X
        DimLineA12X.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewY(ABS_A2, ABS_A1.y - YDelta + DeltaDimensionLine),
            V3_YX_NewY(ABS_A1, ABS_A1.y - YDelta + DeltaDimensionLine),
            ABS_A2.x - ABS_A1.x, SnapAxis.X
        );
        // Линия размерности между суставом 1 и суставом 2 по Y
        DimLineA12Y.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewX(ABS_A2, ABS_A2.x - XDelta + DeltaDimensionLine),
            V3_YX_NewX(ABS_A1, ABS_A2.x - XDelta + DeltaDimensionLine),
            ABS_A2.y - ABS_A1.y, SnapAxis.Y
        );

        // Изменяем значения последних блоков относительно А1 и А2
        LastJ1_Pos = ABS_A1;
        LastJ2_Pos = ABS_A2;
    }

    // Перересовка размерностей между суставом 2 и суставом 3
    private void RedrawA23()
    {
        Vector3 ABS_A2 = Joint_2.transform.position;
        Vector3 ABS_A3 = Joint_3.transform.position;

        // The Y-line column uses joint 2's x, so the A23, A34 and A46 Y dimensions share one
        // vertical column.
        int XDelta = 300;

        // Горизонтальная линия до сустава 3 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA3X,
            V3_YX_NewX(ABS_A3, ABS_A2.x - XDelta), ABS_A3, ABS_A3);

        // Линия размерности между суставом 2 и суставом 3 по Y
        DimLineA23Y.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewX(ABS_A3, ABS_A2.x - XDelta + DeltaDimensionLine),
            V3_YX_NewX(ABS_A2, ABS_A2.x - XDelta + DeltaDimensionLine),
            ABS_A3.y - ABS_A2.y, SnapAxis.Y
        );

        // Изменяем значения последних блоков относительно А2 и А3
        LastJ2_Pos = ABS_A2;
        LastJ3_Pos = ABS_A3;
    }

    // Перересовка размерностей между суставом 3 и сутсавом 4
    private void RedrawA34()
    {
        // Joint 2 is read only to align the Y lines with the shared column left of joint 2.
        Vector3 ABS_A2 = Joint_2.transform.position;
        Vector3 ABS_A3 = Joint_3.transform.position;
        Vector3 ABS_A4 = Joint_4.transform.position;

        int XDelta = 300;
        // The X dimension sits below joint 3 here, unlike A12, which is anchored below joint 1.
        int YDelta = 150;

        // вертикальная линия к сустав 3 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA3Y,
            V3_YX_NewY(ABS_A3, ABS_A3.y - YDelta), ABS_A3, ABS_A3);

        // вертикальная линия к сустав 4 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA4Y_1,
            V3_YX_NewY(ABS_A4, ABS_A3.y - YDelta), ABS_A4, ABS_A4);
        // Горизонтальная линия до сустава 4 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA4X,
            V3_YX_NewX(ABS_A4, ABS_A2.x - XDelta), ABS_A4, ABS_A4);

        // Линия размерности между суставом 3 и суставом 4 по X
        DimLineA34X.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewY(ABS_A4, ABS_A3.y - YDelta + DeltaDimensionLine),
            V3_YX_NewY(ABS_A3, ABS_A3.y - YDelta + DeltaDimensionLine),
            ABS_A4.x - ABS_A3.x, SnapAxis.X
        );
        // Линия размерности между суставом 3 и суставом 4 по Y
        DimLineA34Y.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewX(ABS_A4, ABS_A2.x - XDelta + DeltaDimensionLine),
            V3_YX_NewX(ABS_A3, ABS_A2.x - XDelta + DeltaDimensionLine),
            ABS_A4.y - ABS_A3.y, SnapAxis.Y
        );

        // Изменяем значения последних блоков относительно А3 и А4
        LastJ3_Pos = ABS_A3;
        LastJ4_Pos = ABS_A4;
    }

    // Перересовка размерностей между суставом 4 и сутсавом 5
    private void RedrawA45()
    {
        Vector3 ABS_A4 = Joint_4.transform.position;
        Vector3 ABS_A5 = Joint_5.transform.position;
        Vector3 ABS_A6 = Joint_6.transform.position;

        // The A45 and A56 X lines sit above joint 6 (+YDelta), offset down by DeltaDimensionLine,
        // so they move when joint 6 moves vertically.
        int YDelta = 150;

        // Удлинённая вертикальная линия к суставу 4 на стол относительно сустава 6
        RedrawSolidLineConnectToJoint(MainSolidLineA4Y_2,
            V3_YX_NewY(ABS_A4, ABS_A6.y + YDelta), ABS_A4, ABS_A4);
        // вертикальная линия к суставу 5 на стол от сустава 6
        RedrawSolidLineConnectToJoint(MainSolidLineA5Y,
            V3_YX_NewY(ABS_A5, ABS_A6.y + YDelta), ABS_A5, ABS_A5);

        // Линия размерности между суставом 4 и суставом 5 по X
        DimLineA45X.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewY(ABS_A5, ABS_A6.y + YDelta - DeltaDimensionLine),
            V3_YX_NewY(ABS_A4, ABS_A6.y + YDelta - DeltaDimensionLine),
            ABS_A5.x - ABS_A4.x, SnapAxis.X
        );

        // Изменяем значения последних блоков относительно А4 и А5
        LastJ4_Pos = ABS_A4;
        LastJ5_Pos = ABS_A5;
    }

    // Перересовка размерностей между суставом 4 и сутсавом 6
    private void RedrawA46()
    {
        // Joint 2 sets the x of the shared Y column.
        Vector3 ABS_A2 = Joint_2.transform.position;
        Vector3 ABS_A4 = Joint_4.transform.position;
        Vector3 ABS_A6 = Joint_6.transform.position;

        int XDelta = 300;

        // Горизонтальная линия до сустава 6 на стол
        RedrawSolidLineConnectToJoint(MainSolidLineA6X,
            V3_YX_NewX(ABS_A6, ABS_A2.x - XDelta), ABS_A6, ABS_A6);

        // Линия размерности между суставом 6 и суставом 4 по Y
        DimLineA46Y.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewX(ABS_A6, ABS_A2.x - XDelta + DeltaDimensionLine),
            V3_YX_NewX(ABS_A4, ABS_A2.x - XDelta + DeltaDimensionLine),
            ABS_A6.y - ABS_A4.y, SnapAxis.Y
        );

        // Изменяем значения последних блоков относительно А4 и А6
        LastJ4_Pos = ABS_A4;
        LastJ6_Pos = ABS_A6;
    }

    // Перересовка размерностей между суставом 5 и сутсавом 6
    private void RedrawA56()
    {
        Vector3 ABS_A5 = Joint_5.transform.position;
        Vector3 ABS_A6 = Joint_6.transform.position;

        int YDelta = 150;

        // Удлинённая вертикальная линия к суставу 6 на стол относительно сустава 6
        RedrawSolidLineConnectToJoint(MainSolidLineA6Y,
            V3_YX_NewY(ABS_A6, ABS_A6.y + YDelta), ABS_A6, ABS_A6);

        // Линия размерности между суставом 5 и суставом 6 по X
        DimLineA56X.GetComponent<DimensionLine>().SetNewPositions(
            V3_YX_NewY(ABS_A6, ABS_A6.y + YDelta - DeltaDimensionLine),
            V3_YX_NewY(ABS_A5, ABS_A6.y + YDelta - DeltaDimensionLine),
            ABS_A6.x - ABS_A5.x, SnapAxis.X
        );

        // Изменяем значения последних блоков относительно А5 и А6
        LastJ5_Pos = ABS_A5;
        LastJ6_Pos = ABS_A6;
    }

    /// <summary>
    /// Names only label the scene hierarchy; note that A3X is given the name suffix "_1".
    /// </summary>
    private void SetNames()
    {
        MainSolidLineA1Y.name = "MainSolidLineA1Y";
        MainSolidLineA2Y.name = "MainSolidLineA2Y";

        MainSolidLineA1X.name = "MainSolidLineA1X";
        MainSolidLineA2X.name = "MainSolidLineA2X";

        MainSolidLineA3Y.name = "MainSolidLineA3Y";
        MainSolidLineA3X.name = "MainSolidLineA3X_1";

        MainSolidLineA4Y_1.name = "MainSolidLineA4Y_1";
        MainSolidLineA4Y_2.name = "MainSolidLineA4Y_2";
        MainSolidLineA4X.name = "MainSolidLineA4X";

        MainSolidLineA5Y.name = "MainSolidLineA5Y";

        MainSolidLineA6X.name = "MainSolidLineA6X";
        MainSolidLineA6Y.name = "MainSolidLineA6Y";

        DimLineA12X.name = "DimLineA12X";
        DimLineA12Y.name = "DimLineA12Y";
        DimLineA23Y.name = "DimLineA23Y";
        DimLineA34X.name = "DimLineA34X";
        DimLineA34Y.name = "DimLineA34Y";
        DimLineA45X.name = "DimLineA45X";
        DimLineA46Y.name = "DimLineA46Y";
        DimLineA56X.name = "DimLineA56X";
    }

}
