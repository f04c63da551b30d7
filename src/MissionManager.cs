using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

/// <summary>
/// Centraliza as <see cref="Mission">Missões</see> do jogo.
/// Provê métodos globais para persistir os status atuais dos jogadores.
/// </summary>
public class MissionManager : MonoBehaviour 
{
    /// <summary>
    /// Define um modelo de dados para carregar e serializar os dados atuais das <see cref="Mission">Missões</see>
    /// </summary>
    public class Data : PersistentData
    {
        #region Static

        // my own file name
        private static string fileName = "Missions.xml";

        /// <summary>
        /// Carrega os dados do <see cref="MissionManager"/>
        /// </summary>
        /// <returns>Retorna os dados carregados</returns>
        public static Data Load()
        {
            // ReadXML may give back null when nothing readable is stored, so a fresh empty Data is
            // returned in that case and callers never get null.
            Data data = (Data) new Data().ReadXML();
            return data != null ? data : new Data();
        }
        
        /// <summary>
        /// Serializa os dados do <see cref="MissionManager"/>
        /// </summary>
        /// <param name="missions">Missions to save</param>
        public static void Save(List<Mission.Data> missions)
        {
            // Writes the given list as it stands; the list is referenced, not copied, before
            // writing.
            new Data(missions).WriteXML();
        }

        /// <summary>
        /// Limpa os dados salvos do <see cref="MissionManager"/>
        /// </summary>
        public static void Clear()
        {
            new Data().DeleteXML();
        }

        #endregion

        /// <summary>
        /// Dados das missões.
        /// </summary>
        public List<Mission.Data> missions;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Data()
            : base(fileName)
        {
            // Starts with an empty list so a Data built for reading or deleting never holds a null
            // missions field.
            this.missions = new List<Mission.Data>();
        }

        /// <summary>
        /// Customized constructor
        /// </summary>
        /// <param name="missions">Dados para serem salvos</param>
        public Data(List<Mission.Data> missions)
            : base(fileName)
        {
            this.missions = missions;
        }
    }

    /// <summary>
    /// Declara assinatura para eventos de <see cref="Mission"/>
    /// </summary>
    /// <param name="mission">Mission corrente</param>
    public delegate void MissionHandler(Mission mission);

    /// <summary>
    /// Evento dispatchado quando qualquer <see cref="Mission">Missões</see> é completada.
    /// </summary>
    public static event MissionHandler OnMissionCompleted;

    /// <summary>
    /// Evento dispatchado quando qualquer <see cref="Mission">Missões</see> é parcialmente completada.
    /// </summary>
    public static event MissionHandler OnPartialMissionCompleted;

    /// <summary>
    /// Refers to <see cref="MissionManager">this script</see> on scene.
    /// </summary>
    private static MissionManager Instance
    {
        get
        {
            // Falls back to a scene search when Awake has not run yet or the cached object was
            // destroyed.
            if (!_instance)
                _instance = FindObjectOfType(typeof (MissionManager)) as MissionManager;

            // Callers must handle null here; every static entry point below returns early or
            // returns an empty list when no instance exists.
            if (!_instance)
                print("MissionManager not loaded.");

            return _instance;
        }
    }

    /// <summary>
    /// Singleton.
    /// </summary>
    private static MissionManager _instance;

	/// <summary>
	/// Todas as missões
	/// </summary>
	public List<string> missions;

    /// <summary>
    /// Quantidade máxima que pode ser apresentada.
    /// </summary>
    public int maxActiveMissions = 3;

    /// <summary>
    /// Deve carregar os dados pré-salvos
    /// </summary>
    public bool load = true;

    /// <summary>
    /// Todas as missões do jogo.
    /// </summary>
    private Dictionary<string, Mission> missionDictionary;

    /// <summary>
    /// Mission ativas.
    /// </summary>
    private List<Mission> activeMissions;

    /// <summary>
    /// Todas as missões do jogo
    /// </summary>
    private List<Mission> allMissions;

    #region Messages

    /// <summary>
    /// The order of this list is the order in which missions are offered; UpdateActiveMissions
    /// fills free slots from the front of it.
    /// </summary>
    void Awake()
	{
		missions = new List<string>
		{
			"DoubleJumper1",
			"Energized1",
			"SuchAGoodSoul1",
			"ProfessionalRunner1",
			"FeelThePower1",
			"ArtifactUser1",
			"FlightMaster1",
			"LivingOnTheEdge1",
			"Neutralizator1",
			"LikeANinja1",
			"ToughRunner1",
			"Energized2",
			"EagleHunter1",
			"IntentionallyBad1",
			"ToughRunner2",
			"Neutralizator2",
			"SuchAGoodSoul2",
			"ProfessionalRunner2",
			"FeelThePower2",
			"ArtifactUser2",
			"FlightMaster2",
			"LivingOnTheEdge2",
			"LikeANinja2",
			"DashMaster1",
			"Gymnast1",
			"DoubleJumper2",
			"SafeLanding1",
			"EagleHunter2",
			"EnemyStomper1",
			"IntentionallyBad2",
			"DoubleHitter1",
			"DoubleJumper3",
			"SuchAGoodSoul3",
			"ProfessionalRunner3",
			"FeelThePower3",
			"ArtifactUser3",
			"FlightMaster3",
			"LivingOnTheEdge3",
			"Neutralizator3",
			"LikeANinja3",
			"ToughRunner3",
			"EagleHunter3",
			"IntentionallyBad3",
			"Gymnast2",
			"SafeLanding2",
			"Energized3",
			"EnemyStomper2",
			"DoubleHitter2",
			"DoubleJumper4",
			"DashMaster2",
			"Energized4",
			"SuchAGoodSoul4",
			"ProfessionalRunner4",
			"FeelThePower4",
			"ArtifactUser4",
			"FlightMaster4",
			"LivingOnTheEdge4",
			"LikeANinja4",
			"ToughRunner4",
			"DoubleHitter3",
			"SafeLanding3",
			"Gymnast3",
			"EagleHunter4",
			"EnemyStomper3",
			"Neutralizator4",
			"DashMaster3",
			"DoubleJumper5",
			"Energized5",
			"SuchAGoodSoul5",
			"ProfessionalRunner5",
			"FeelThePower5",
			"ArtifactUser5",
			"FlightMaster5",
			"LivingOnTheEdge5",
			"Neutralizator5",
			"Gymnast5",
			"LikeANinja5",
			"ToughRunner5",
			"Gymnast4",
			"SafeLanding4",
			"IntentionallyBad4",
			"EagleHunter5",
			"EnemyStomper4",
			"DashMaster4",
			"DoubleHitter4",
			"SafeLanding5",
			"IntentionallyBad5",
			"EnemyStomper5",
			"DashMaster5",
			"DoubleHitter5"
		};

        // Each ID in the list must match a child Mission's ID exactly, or the indexer below throws
        // KeyNotFoundException; duplicate child IDs make ToDictionary throw.
        _instance = this;
		
        // substitui a enumeração particular para a compilação web.
        missionDictionary = GetComponentsInChildren<Mission>().ToList().ToDictionary(mission => mission.ID);
        // inserir as missões na lista exata
        allMissions = new List<Mission>();
        foreach (var mission in this.missions)
            allMissions.Add(missionDictionary[mission]);
        // Saved progress is restored only after the dictionary is built, since Load looks missions
        // up by ID.
        Load();

        // These subscriptions are static, so OnDestroy must remove them or the destroyed manager
        // would keep receiving calls.
        GameManager.OnGameLoaded += OnGameLoaded;
        GameManager.OnGameUnloaded += OnGameUnloaded;
    }

    void OnEnable()
    {
        // Recomputing before enabling means missions completed in the last run are swapped out for
        // new ones first.
        UpdateActiveMissions();

        foreach (var mission in activeMissions)
        {
            if (mission)
                mission.enabled = true;
        }
    }

    void OnDisable()
    {
        // activeMissions is only set by OnEnable, so this relies on OnEnable having run before any
        // disable.
        foreach (var mission in activeMissions)
        {
            if (mission)
                mission.enabled = false;
        }
    }

    void OnDestroy()
    {
        GameManager.OnGameLoaded -= OnGameLoaded;
        GameManager.OnGameUnloaded -= OnGameUnloaded;
    }

    #endregion

    #region Static

    /// <summary>
    /// Todas as missões do jogo.
    /// </summary>
    /// <returns>Todas as missões do jogo, completas e incompletas</returns>
    public static List<Mission> AllMissions()
    {
        // Hands out the live list, not a copy; changes by callers affect the manager.
        return Instance == null ? new List<Mission>() : Instance.allMissions;
    }

    /// <summary>
    /// Missões atualmente abertas para o jogador
    /// </summary>
    /// <returns>Missões atualmente abertas para o jogador</returns>
    public static List<Mission> CurrentMissions()
    {
        return Instance == null ? new List<Mission>() : Instance.activeMissions;
    }

    /// <summary>
    /// Inform that an <see cref="Mission">Mission</see> was just completed. Fires the correspondent events.
    /// </summary>
    /// <param name="mission">Missão completada</param>
    public static void OnCompleted(Mission mission)
    {
        if (Instance == null)
            return;

        // The sound plays before listeners run, and nothing plays when no manager exists.
        AudioControl.Play(AudioControl.Sound.MissionFeedback);
        
        if (OnMissionCompleted != null)
            OnMissionCompleted(mission);
    }

    /// <summary>
    /// Informa que uma missão foi parcialmente cumprida.
    /// </summary>
    /// <param name="mission">Mission in use</param>
    public static void OnPartialCompleted(Mission mission)
    {
        if (Instance == null)
            return;

        AudioControl.Play(AudioControl.Sound.MissionGoal);
        
        if (OnPartialMissionCompleted != null)
            OnPartialMissionCompleted(mission);
    }

    /// <summary>
    /// Efetiva salvamento dos dados das missões.
    /// </summary>
    public static void Persist()
    {
        if (Instance == null)
            return;

        Instance.Save();
    }

    #endregion

    /// <summary>
    /// Atualiza as missões ativas.
    /// </summary>
    private void UpdateActiveMissions()
    {
        if (activeMissions == null)
            activeMissions = new List<Mission>();

        // Without the ID list there is nothing to pick from, so the current active list is kept
        // unchanged.
        if (missions == null || missions.Count == 0)
        {
            print("[MissionManager] Data data not loaded.");
            return;
        }

        var need = 0;

        // Slot i keeps mission i if it is still present and not completed; every other slot counts
        // toward need. With maxActiveMissions 3 and the second mission done, need is 1.
        var contains = new Mission[maxActiveMissions];
        for (var i = 0; i < maxActiveMissions; i++)
        {
            if (activeMissions.Count > 0 && activeMissions.Count > i && activeMissions[i] != null &&
                !activeMissions[i].Completed)
            {
                contains[i] = activeMissions[i];
            }
            else
            {
                need++;
            }
        }

        var next = new List<Mission>();
        // Takes the first need missions in list order that are neither completed nor already
        // active.
        foreach (var mission in allMissions)
        {
            if (mission.Completed || activeMissions.Contains(mission))
                continue;

            next.Add(mission);
            // With need at 0 this check never matches, so the loop runs to the end without
            // breaking, though nothing is used from next.
            if (next.Count == need)
                break;
        }

        var j = 0;
        var count = 0;
        for (; j < maxActiveMissions; j++)
        {
            if (contains[j] != null)
                continue;

            // Free slots are filled in order; when too few candidates exist, leftover slots stay
            // null and are removed below, so the list can be shorter than maxActiveMissions.
            contains[j] = next.Count > count ? next[count] : null;
            count++;
        }

        activeMissions = contains.ToList();
        activeMissions.RemoveAll(item => item == null);
    }

    /// <summary>
    /// Ativa quando o jogo está carregado.
    /// </summary>
    private void OnGameLoaded()
    {
        enabled = true;
    }

    /// <summary>
    /// Ativa quando o jogo está fora do ar.
    /// </summary>
    private void OnGameUnloaded()
    {
        enabled = false;
    }

    #region Serialization

    /// <summary>
    /// Load data
    /// </summary>
    public void Load()
    {
        // When load is off, missions keep their scene defaults and saved progress is ignored.
        if (!load)
            return;
        
        var missions = Data.Load().missions;

        // A saved ID with no matching child mission throws KeyNotFoundException.
        foreach (var mission in missions)
            missionDictionary[mission.ID].Restore(mission);
    }

    /// <summary>
    /// Save data
    /// </summary>
    public void Save()
    {
        // Saves every mission, not only the active ones, so progress on inactive missions is kept.
        var missions = missionDictionary.Values.Select(mission => mission.Save()).ToList();
        Data.Save(missions);
    }

    /// <summary>
    /// Clear data
    /// </summary>
    public void Clear()
    {
        Data.Clear();
    }

    #endregion
}
