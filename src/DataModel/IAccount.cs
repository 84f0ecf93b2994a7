using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel
{
    /// <summary>
    /// Аккаунт
    /// </summary>
    public interface IAccount
    {
        #region Events

        /// <summary>
        /// Событие, срабатывает при изменении игрового золота
        /// </summary>
        event Action<ObscuredInt, int> GoldChangedEvent;

        /// <summary>
        /// Событие, срабатывает при изменении очков умений в аккаунте игрока
        /// </summary>
        event Action<ObscuredInt, int> SkillPointsChanged;

        /// <summary>
        /// Событие, срабатывает при изменении кеша
        /// </summary>
        event Action<ObscuredInt, int> CashChangedEvent;

        /// <summary>
        /// Событие, срабатывает при изменении очков опыта
        /// </summary>
        event Action<ObscuredInt> ExperienceChangedEvent;

        /// <summary>
        /// Событие, срабатывает при изменении уровня
        /// </summary>
        event Action<ObscuredInt> LevelChangedEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Имя пользователя
        /// </summary>
        string userName { get; set; }

        /// <summary>
        /// Дата регистрации
        /// </summary>
        DateTime RegistrationDateTime { get; }

        /// <summary>
        /// Игровое золото
        /// </summary>
        ObscuredInt Gold { get; }

        /// <summary>
        /// Куплено золота
        /// </summary>
        ObscuredInt GoldPurchased { get; }

        /// <summary>
        /// Очки умений
        /// </summary>
        ObscuredInt SkillPoints { get; set; }

        /// <summary>
        /// Кеш
        /// </summary>
        ObscuredInt Cash { get; }

        /// <summary>
        /// Очки опыта
        /// </summary>
        ObscuredInt Experience { get; }

        /// <summary>
        /// Опыт заработанный в текущем уровне
        /// </summary>
        ObscuredInt ExperienceCurrentLevel { get; }

        /// <summary>
        /// Максимальный опыт необходимый для текущего уровня
        /// </summary>
        ObscuredInt ExperienceCurrentLevelMax { get; }

        /// <summary>
        /// Опыт заработанный до текущего уровня
        /// </summary>
        ObscuredInt ExperiencePrevSummLevelMax { get; }

        /// <summary>
        /// Опыт, необходимый для перехода на предыдущий уровень
        /// </summary>
        ObscuredInt ExperiencePrevLevelMax { get; }
        
        /// <summary>
        /// Кол-во опыта, необходимого для поулчения указанного уровня
        /// </summary>
        /// <param name="level">Уровень</param>
        /// <returns>Кол-во опыта</returns>
        ObscuredInt GetLevelExperience(int level);  

        /// <summary>
        /// Игровой уровень
        /// </summary>
        ObscuredInt Level { get; }

        /// <summary>
        /// Вероятность (от 0 до 1), что реклама покажется.
        /// Если 0 - никогда, если 0.5, то в 50% случаев, если 1 - всегда.
        /// </summary>
        float BannerShowProbability { get; }

        /// <summary>
        /// Кол-во дней после регистрации, до истечения которых реклама не показывается.
        /// </summary>
        int DaysBeforeShowingBanner { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Добавить кеш аккаунту
        /// </summary>
        /// <param name="cash">Кеш (монеты), знаковое целое число</param>
        void AddCash(ObscuredInt cash);

        /// <summary>
        /// Добавить игровое золото аккаунту
        /// </summary>
        /// <param name="gold">Кол-во золота, знаковое целое число</param>
        void AddGold(ObscuredInt gold);

        /// <summary>
        /// Добавить очки опыта аккаунту
        /// </summary>
        /// <param name="experience">Очки опыта, знаковое целое число</param>
        void AddExperience(ObscuredInt experience);  

        /// <summary>
        /// Добавить очки умений
        /// </summary>
        /// <param name="skillPoints">Очки умений, знаковое целое число</param>
        void AddSkillPoints(ObscuredInt skillPoints);

        #endregion

    }
}
