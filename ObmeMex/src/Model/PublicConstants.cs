/*
 * Holds server endpoints, file names and field labels used when building and sending requests. All
 * values are static readonly fields fixed at type initialization, so BASE_URL captures
 * App.ServerURL as it is when the class is first touched.
 */
using System;

namespace ObmeMex.Model
{
    class PublicConstants
    {
        public PublicConstants()
        {
        }
        /// <summary>
        /// Static initializers run in textual order, so this must stay above URL_API_PUBLIC; moved
        /// below it, URL_API_PUBLIC would see null and become just "/ApiPublic".
        /// </summary>
        private static readonly String BASE_URL = App.ServerURL + "/DornezoServerApi";
        private static readonly String TEST_BASE_URL = "http://127.0.0.1:8080/DornezoServerApi";
        private static readonly String JAVATEST_BASE_URL = "http://javatest.internal.example:8080/DornezoServerApi";

        //Если не использовать тестовый сервер запросы будут уходить на BASE_URL
        public static readonly String URL_API_PUBLIC = BASE_URL + "/ApiPublic";
        public static readonly String DEBUG_URL_API_PUBLIC = TEST_BASE_URL + "/ApiPublic";
        public static readonly String JAVATEST_URL_API_PUBLIC = JAVATEST_BASE_URL + "/ApiPublic";

        /// <summary>
        /// This is a relative path; SupportRequest appends it to the parent of the entry assembly's
        /// folder.
        /// </summary>
        public static readonly String VALVONIA_EXE_FILENAME = @"ValvoNia\ValvoNia.exe";

        public static readonly String SCSENDSUPPORTMESSAGE_TEMP_FOLDER = "SCSendSupportMessage\\";
        public static readonly String UPLOAD_FILE_LIST_FILENAME = "uploadFileList.txt";

        //apikey для отправки почтовых заявок
        public static readonly String APIKEY_POSTPROCESSOR_REQUEST = "YOUR_API_KEY";
        
        //Ключи AmoCRM
        public static readonly String AMOCRMMILLINGAXESCOUNTFIELD = "Оси";
        public static readonly String AMOCRMLATHEDRIVEUNITSFIELD = "Приводные блоки";
        public static readonly String AMOCRMLATHEYAXISFIELD = "Ось Y";
        public static readonly String AMOCRMLATHECOUNTERSPINDLEFIELD = "Противошпиндель";
        public static readonly String AMOCRMLATHEREVOLVERSINSTALLEDFIELD = "Установлено револьверов";
        public static readonly String AMOCRMROBOTRTKTASKFIELD = "Задача РТК";
        public static readonly String AMOCRMROBOTADDITIONALAXIS1FIELD = "Дополнительная ось 1";
        public static readonly String AMOCRMROBOTADDITIONALAXIS2FIELD = "Дополнительная ось 2";
        public static readonly String AMOCRMROBOTLINEARAXISFIELD = "Линейная ось/рельса";
        public static readonly String AMOCRMCOMMENTFIELD = "Комментарий";

    }
}
