using engine.events;

namespace engine.controllers
{

    /// Контроллер состояния приложения. Отвечает за смену состояний приложения
    public sealed class AppStateController : BaseEvent
    {
        /// Варианты состояний приложения
        public enum States
        {
            /// <summary>
            /// Later members count up from APP_INIT = 0 in declaration order, so reordering them
            /// changes their numeric values.
            /// </summary>
            NONE = -1,

            APP_INIT,           // Инициализация
            APP_INIT_COMPLETE,  // Инициализация завершена

            DATA_INIT,           // Инициализация данных
            DATA_INIT_COMPLETE,  // Инициализация данных завершена

            GAME_LOADING,           // Загрузка игровой сцены
            GAME_LOADING_COMPLETE,  // Загрузка игровой сцены завершена

            IN_MAP,         // Отображение карты
            IN_FIGHT,       // Бой
            IN_KILL_CAM,        // показ киллКам

            LIVING_ROOM,        // комната ожидания
        }

        #region static

        public AppStateController()
        {
        }

        private static AppStateController _instance = null;

        public static AppStateController Get
        {
            // Created on first access and then reused by every caller of Get.
            get { return _instance ?? (_instance = new AppStateController()); }
        }

        #endregion

        // текущее состояние приложения
        public States CurrentState { get; private set; }


        /// всегда живем в текущем состоянии
        /// не установленное состояние - NONE
        public void SetState(States state)
        {
            // не меняем состояние если оно новое=текущему
            if (CurrentState == state)
                return;

            // запоминаем текущее состояние
            CurrentState = state;

            // оповещаем всех причастных о смене состояния
            this.Dispatch(CurrentState);
        }
    }
}
