/*
 * Gives static access to the main scene's UI objects. Each property finds its object on first
 * access, from the active scene's root objects, the main canvas or the main scene object, and
 * caches it in a static field. Properties depend on each other: most panels are searched under
 * MainCanvas and the cameras under MainScene, so resolving one property can resolve its parents
 * first. Initialize reads every public static property once so that lookup failures show up in the
 * log.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Controller.Context.UI
{
	/// <summary>
	/// Класс предоставляет доступ к ui компонентам и окнам приложения 
	/// </summary>
    public class UIContext
    {

		// Маин сцена - основная сцена с графическими компонентами
		private static MainSceneController m_MainScene;
        /// <summary>
        /// Found by name among the active scene's root objects. Once the cached Unity object is
        /// destroyed, the truthiness check fails and the next access searches again.
        /// </summary>
        public static MainSceneController MainScene
		{
			get
            {
                if (!m_MainScene)
                    m_MainScene = SceneManager.GetActiveScene().GetRootGameObjects().GetObjectByName(PublicConstants.MainSceneController).GetComponent<MainSceneController>();
                return m_MainScene;
			}
		}

       
        // Контекстное меню
        private static ContextMenu m_ContextMenu;
        /// <summary>
        /// Searched among the MainCanvas children, so reading it also resolves MainCanvas.
        /// </summary>
        public static ContextMenu ContextMenu
        {
            get
            {

                if (!m_ContextMenu)
                    m_ContextMenu = MainCanvas.gameObject.GetChildByType<ContextMenu>();

                return m_ContextMenu;
            }
        }

        // Главный канвас приложения
        private static Canvas m_MainCanvas;
        /// <summary>
        /// The root object named "Canvas" in the active scene; every panel lookup below that goes
        /// through MainCanvas depends on it.
        /// </summary>
        public static Canvas MainCanvas
        {
            get
            {
                if (!m_MainCanvas)
                    m_MainCanvas = SceneManager.GetActiveScene().GetRootGameObjects().GetObjectByName("Canvas").GetComponent<Canvas>();
                return m_MainCanvas;
            }
        }

        // Главная камера приложения
        private static Camera m_MainCamera;
        /// <summary>
        /// The camera found under the "CameraPivot" object of the main scene; CameraGizmoListener
        /// is searched starting from it.
        /// </summary>
        public static Camera MainCamera
        {
            get
            {
                if (m_MainCamera == null)
                    m_MainCamera = MainScene.gameObject.FindObject("CameraPivot").GetChildByType<Camera>();
                return m_MainCamera;
            }
        }
        
		// Дополнительная камера для создания скриншотов
		private static Camera m_ScreenShotCamera;
		/// <summary>
		/// A separate camera under "ScreenShotCameraPivot", resolved the same way as MainCamera.
		/// </summary>
		public static Camera ScreenShotCamera
		{
			get
			{
				if (m_ScreenShotCamera == null)
					m_ScreenShotCamera = MainScene.gameObject.FindObject("ScreenShotCameraPivot").GetChildByType<Camera>();
				return m_ScreenShotCamera;
			}
		}

        

        // Слушатель событий камеры
        private static CameraGizmoListenerEx m_CameraGizmoListener;
        /// <summary>
        /// Looked up on the main camera's object or its parents, so reading it first resolves
        /// MainCamera and MainScene.
        /// </summary>
        public static CameraGizmoListenerEx CameraGizmoListener
        {
            get
            {
                if (m_CameraGizmoListener == null)
                    m_CameraGizmoListener = MainCamera.GetComponentInParent<CameraGizmoListenerEx>();
                return m_CameraGizmoListener;
            }
        }

		// Подсистема для работы с Gizmo камеры
        private static RuntimeSceneGizmo.SceneGizmoRenderer m_GizmoRenderer;
        /// <summary>
        /// Found among the canvas children, so it depends on the "Canvas" root object.
        /// </summary>
        public static RuntimeSceneGizmo.SceneGizmoRenderer GizmoRenderer
        {
            get
            {
                if (m_GizmoRenderer == null)
                    m_GizmoRenderer = MainCanvas.gameObject.GetChildByType<RuntimeSceneGizmo.SceneGizmoRenderer>();
                return m_GizmoRenderer;
            }
        }
             
        

        // Панель импорта геометрии
        private static ImportGeometryPanel m_ImportGeometryPanel;
        public static ImportGeometryPanel ImportGeometryPanel
        {
            get
            {
                if (m_ImportGeometryPanel == null)
                    m_ImportGeometryPanel = MainCanvas.gameObject.GetChildByType<ImportGeometryPanel>();
                return m_ImportGeometryPanel;
            }
        }

        // Панель выбора исполнительного механизма
        private static SelectEndEffectorTargetRobotPanel m_SelectEndEffectorTarget;
        public static SelectEndEffectorTargetRobotPanel SelectEndEffectorTarget
        {
            get
            {
                if (m_SelectEndEffectorTarget == null)
                    m_SelectEndEffectorTarget = MainCanvas.gameObject.GetChildByType<SelectEndEffectorTargetRobotPanel>();
                return m_SelectEndEffectorTarget;
            }
        }

        private static MessageBoxPanel m_MessageBox;
        /// <summary>
        /// Found under MainCanvas on first access and cached in the field above.
        /// </summary>
        public static MessageBoxPanel MessageBox
        {
            get
            {
                if (m_MessageBox == null)
                    m_MessageBox = MainCanvas.gameObject.GetChildByType<MessageBoxPanel>();
                return m_MessageBox;
            }
        }

        // Панель тулбара приложения
        private static ToolBarPanel m_ToolBarPanel;
        public static ToolBarPanel ToolBarPanel
        {
            get
            {
                if (m_ToolBarPanel == null)
                    m_ToolBarPanel = MainCanvas.gameObject.GetChildByType<ToolBarPanel>();
                return m_ToolBarPanel;
            }
        }

        // Панель параметров  сборной модели
        private static AssemblyParametersPanel m_AssemblyParametersPanel;
        public static AssemblyParametersPanel AssemblyParametersPanel
        {
            get
            {
                if (m_AssemblyParametersPanel == null)
                    m_AssemblyParametersPanel = MainCanvas.gameObject.GetChildByType<AssemblyParametersPanel>();
                return m_AssemblyParametersPanel;
            }
        }

        // Панель загрузчика
        private static LoadingImagePanel m_LoadingImage;
        public static LoadingImagePanel LoadingImage
        {
            get
            {
                if (m_LoadingImage == null)
                    m_LoadingImage = MainCanvas.gameObject.GetChildByType<LoadingImagePanel>();
                return m_LoadingImage;
            }
        }

        // Список визуальных панелей
        private static VisualPanelsList m_VisualPanelsList;
        public static VisualPanelsList VisualPanelsList
        {
            get
            {
                if (m_VisualPanelsList == null)
                    m_VisualPanelsList = MainCanvas.gameObject.GetChildByType<VisualPanelsList>();
                return m_VisualPanelsList;
            }
        }

        // Панель визуальных параметров приложения
        public static ViewModePanel ViewModePanel => VisualPanelsList.ViewModePanel;

		// Панель параметров компонентов визуальной модели
		public static VisualModePanel VisualModePanel => VisualPanelsList.VisualModePanel;

		// Панель параметров исполнительного механизма
		public static MechanismParametersPanel MechanismParametersPanel => MainScene.MechanismParametersPanel;
        /// <summary>
        /// Not cached here: this property and MechanismParametersPanel read the current value from
        /// MainScene on each access, just as ViewModePanel and VisualModePanel read theirs from
        /// VisualPanelsList.
        /// </summary>
        public static STM_ParametersPanel STM_ParametersPanel => MainScene.STM_ParametersPanel;

        // Панель выбора шаблона инструментального блока
        private static STM_TemplatePreview m_STM_TemplatePreview;
        public static STM_TemplatePreview STM_TemplatePreview
        {
            get
            {
                if (m_STM_TemplatePreview == null)
                    m_STM_TemplatePreview = MainCanvas.gameObject.GetChildByType<STM_TemplatePreview>();
                return m_STM_TemplatePreview;
            }
        }

        // Метод проверки правильности доступа к компонентам
        public static bool Initialize()
        {
            // Starts true and becomes false only when a getter throws or the property enumeration
            // fails. A getter that returns null is logged as an error but leaves the result true.
            bool hasInitializedAll = true;

            try
            {
                // Reflection picks up every public static property of this class, so any property
                // added later is checked, and resolved, by this call.
                foreach (System.Reflection.PropertyInfo prop in typeof(UIContext).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
                {
                    try
                    {
                        // Calling the getter runs the lazy lookup and caches the object; an
                        // exception inside the getter arrives wrapped by reflection and is caught
                        // below.
                        if (prop.GetValue(null) == null)
                        {
                            MLogger.Log("[UIComponentsContext] Property " + prop.Name + " is not initialized", LogLevels.Error);
                        }
                    }
                    catch (Exception)
                    {
                        hasInitializedAll = false;
                        MLogger.Log("[UIComponentsContext] Get Property " + prop.Name + " value error", LogLevels.Error);
                    }

                }
            }
            catch (Exception ex)
            {
                hasInitializedAll = false;
                MLogger.Error(ex);
            }

            if (!hasInitializedAll)
                MLogger.Log("[UIComponentsContext] UIComponentsContext is not initialized", LogLevels.Error);

            return hasInitializedAll;
        }
        
    }

}
