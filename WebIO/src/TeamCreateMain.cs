/*
 * Drives the team-creation flow as a chain of panels: team name, then emblem, then uniform, then
 * card pack, then coach and players. Only one main panel is active at a time. A team name is
 * checked on the client by NameInputValidator and ValidateInput, then sent to the server, and the
 * same name is later created from GameManager.myTeamName. The emblem panel shows seven reused
 * slots over a wrapping emblem list. When the team is created, a chain of network requests sets
 * shared wait flags, and Update checks them every frame before it enters the main lobby.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TeamCreateMain : MonoBehaviour
{
    public GameObject createTeamNamePanelObj;
    public GameObject selectEmblemPanelObj;
    public GameObject selectUniformPanelObj;
    public GameObject cardPackPanelObj;
    public GameObject selectCoachAndPlayerPanel;
    public GameObject topImageObj;
    public GameObject bottomImageObj;
    /// <summary>
    /// Both entries are switched on together with popupPanel2Obj when ClickCreateTeamButton opens
    /// the confirm popup.
    /// </summary>
    public GameObject[] popupButtons = new GameObject[2];
    public GameObject popupPanel2Obj;

    public const string SELECT_EMBLEM_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/SelectEmblem_EF";
    public const string SELECT_UNIFORM_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/SelectUniform_EF";

    public UIInput createTeamNameInput;
    /// <summary>
    /// Holds the input text as of the last frame, so Update can tell when the player has edited the
    /// name.
    /// </summary>
    private string checkInputString = string.Empty;
    public CheckNameText checkNameText;
    public UIButton createTeamNameNextButton;

    /// <summary>
    /// Holds the emblem's own index field from GameManager.Emblem, not a position in emblemList. It
    /// is sent with the create-team request.
    /// </summary>
    public int selectEmblemIndex { get; private set; }
    /// <summary>
    /// Holds seven reusable slots. UpdateEmblemScroll moves them and fills them from emblemList,
    /// and emblemSprite and emblemName hold each slot's matching widgets at the same index.
    /// </summary>
    public GameObject[] emblemParentObj = new GameObject[7];
    public UISprite[] emblemSprite = new UISprite[7];
    public UILabel[] emblemName = new UILabel[7];

    public UILabel emblemHometown;
    public UIButton emblemNextButton;
    public UIDraggablePanel emblemDraggablePanel;
    public BoxCollider emblemScrollBoxCollider;
    public UILabel emblemDescriptionLabel;

    /// <summary>
    /// Sets the spacing between emblem slots, so one emblem of scroll equals 250 units of panel
    /// movement.
    /// </summary>
    private const float emblemOffsetX = 250f;
    /// <summary>
    /// Holds the draggable panel's x when the emblem panel opened; scroll distance is measured from
    /// here.
    /// </summary>
    private float emblemScrollBaseX = 0f;
    /// <summary>
    /// Holds the list index, wrapped into 0..Count-1, that the first slot showed on the last
    /// refresh. It is reset to -1 so the next refresh always redraws.
    /// </summary>
    private int emblemScrollIndex = 0;
    /// <summary>
    /// Equals the emblem count times 250. The scroll collider is made twice this wide.
    /// </summary>
    private float emblemTotalWidth;

    public SelectUniform selectUniformComp;
    public SelectCoachAndPlayer selectCoachAndPlayerComp;

    public UIButton createTeamButton;
    public UIButton changeTeamPlayerButton;
    public UnityEngine.GameObject completeCreateTeamPanelObj;

    /// <summary>
    /// Set once the mission info arrives with PCID already received. Update then waits for this,
    /// the effect timer and every other flag before it leaves for the lobby.
    /// </summary>
    private bool goToMainLobby = false;
    private bool bWaitCreateTeamNameRequest = false;
    private bool bWaitCreateTeamRequest = false;
    private bool bWaitPCIDRequest = false;
    /// <summary>
    /// Holds the result of GetOrganizationChart for the chosen formation and player order. It is
    /// sent with CreateTeamRequest.
    /// </summary>
    private float TeamOrganization = 0.0f;
    /// <summary>
    /// The wait flags do not share one polarity. Update needs waitCardBookInfo,
    /// waitBingoInfoResult, waitSupercupInfoResult, waitRegisterRankingResult, waitChattingCache
    /// and waitScoutInfoResult to be false. It needs allEventRecordInfo, waitLiveBattleInfo,
    /// waitTimeBoxInfo and waitAdvBanner to be true.
    /// </summary>
    private bool waitCardBookInfo = false;
    private bool allEventRecordInfo = false;
    private bool waitBingoInfoResult = false;
    private bool waitSupercupInfoResult = false;
    private bool waitRegisterRankingResult = false;
    private bool waitLiveBattleInfo = false;
    private bool waitChattingCache = false;
    private bool waitScoutInfoResult = false;
    private bool waitTimeBoxInfo = false;
    private bool waitAdvBanner = false;
    /// <summary>
    /// Below zero, no completion effect is running. Otherwise it holds the Time.time at which the
    /// effect may end; a click sets it to 0 so it ends at once.
    /// </summary>
    private float waitCompleteEffect = -1.0f;
    /// <summary>
    /// Holds only the emblems whose create field is 0, in the enumeration order of emblemMap. All
    /// emblem indices wrap modulo its Count.
    /// </summary>
    List<GameManager.Emblem> emblemList = new List<GameManager.Emblem>();

    /// <summary>
    /// Lists the complete Hangul syllables that ValidateChar allows, looked up with IndexOf. A
    /// syllable not in this string is rejected even if the font can draw it.
    /// </summary>
    private const string KS_X_1001_CHARACTERS = "가각간갇갈갉갊감갑값갓갔강갖갗같갚갛개객갠갤갬갭갯갰갱갸갹갼걀걋걍걔걘걜거걱건걷걸걺검겁것겄겅겆겉겊겋게겐겔겜겝겟겠겡겨격겪견겯결겸겹겻겼경곁계곈곌곕곗고곡곤곧골곪곬곯곰곱곳공곶과곽관괄괆괌괍괏광괘괜괠괩괬괭괴괵괸괼굄굅굇굉교굔굘굡굣구국군굳굴굵굶굻굼굽굿궁궂궈궉권궐궜궝궤궷귀귁귄귈귐귑귓규균귤그극근귿글긁금급긋긍긔기긱긴긷길긺김깁깃깅깆깊까깍깎깐깔깖깜깝깟깠깡깥깨깩깬깰깸깹깻깼깽꺄꺅꺌꺼꺽꺾껀껄껌껍껏껐껑께껙껜껨껫껭껴껸껼꼇꼈꼍꼐꼬꼭꼰꼲꼴꼼꼽꼿꽁꽂꽃꽈꽉꽐꽜꽝꽤꽥꽹꾀꾄꾈꾐꾑꾕꾜꾸꾹꾼꿀꿇꿈꿉꿋꿍꿎꿔꿜꿨꿩꿰꿱꿴꿸뀀뀁뀄뀌뀐뀔뀜뀝뀨끄끅끈끊끌끎끓끔끕끗끙끝끼끽낀낄낌낍낏낑나낙낚난낟날낡낢남납낫났낭낮낯낱낳내낵낸낼냄냅냇냈냉냐냑냔냘냠냥너넉넋넌널넒넓넘넙넛넜넝넣네넥넨넬넴넵넷넸넹녀녁년녈념녑녔녕녘녜녠노녹논놀놂놈놉놋농높놓놔놘놜놨뇌뇐뇔뇜뇝뇟뇨뇩뇬뇰뇹뇻뇽누눅눈눋눌눔눕눗눙눠눴눼뉘뉜뉠뉨뉩뉴뉵뉼늄늅늉느늑는늘늙늚늠늡늣능늦늪늬늰늴니닉닌닐닒님닙닛닝닢다닥닦단닫달닭닮닯닳담답닷닸당닺닻닿대댁댄댈댐댑댓댔댕댜더덕덖던덛덜덞덟덤덥덧덩덫덮데덱덴델뎀뎁뎃뎄뎅뎌뎐뎔뎠뎡뎨뎬도독돈돋돌돎돐돔돕돗동돛돝돠돤돨돼됐되된될됨됩됫됴두둑둔둘둠둡둣둥둬뒀뒈뒝뒤뒨뒬뒵뒷뒹듀듄듈듐듕드득든듣들듦듬듭듯등듸디딕딘딛딜딤딥딧딨딩딪따딱딴딸땀땁땃땄땅땋때땍땐땔땜땝땟땠땡떠떡떤떨떪떫떰떱떳떴떵떻떼떽뗀뗄뗌뗍뗏뗐뗑뗘뗬또똑똔똘똥똬똴뙈뙤뙨뚜뚝뚠뚤뚫뚬뚱뛔뛰뛴뛸뜀뜁뜅뜨뜩뜬뜯뜰뜸뜹뜻띄띈띌띔띕띠띤띨띰띱띳띵라락란랄람랍랏랐랑랒랖랗래랙랜랠램랩랫랬랭랴략랸럇량러럭런럴럼럽럿렀렁렇레렉렌렐렘렙렛렝려력련렬렴렵렷렸령례롄롑롓로록론롤롬롭롯롱롸롼뢍뢨뢰뢴뢸룀룁룃룅료룐룔룝룟룡루룩룬룰룸룹룻룽뤄뤘뤠뤼뤽륀륄륌륏륑류륙륜률륨륩륫륭르륵른를름릅릇릉릊릍릎리릭린릴림립릿링마막만많맏말맑맒맘맙맛망맞맡맣매맥맨맬맴맵맷맸맹맺먀먁먈먕머먹먼멀멂멈멉멋멍멎멓메멕멘멜멤멥멧멨멩며멱면멸몃몄명몇몌모목몫몬몰몲몸몹못몽뫄뫈뫘뫙뫼묀묄묍묏묑묘묜묠묩묫무묵묶문묻물묽묾뭄뭅뭇뭉뭍뭏뭐뭔뭘뭡뭣뭬뮈뮌뮐뮤뮨뮬뮴뮷므믄믈믐믓미믹민믿밀밂밈밉밋밌밍및밑바박밖밗반받발밝밞밟밤밥밧방밭배백밴밸뱀뱁뱃뱄뱅뱉뱌뱍뱐뱝버벅번벋벌벎범법벗벙벚베벡벤벧벨벰벱벳벴벵벼벽변별볍볏볐병볕볘볜보복볶본볼봄봅봇봉봐봔봤봬뵀뵈뵉뵌뵐뵘뵙뵤뵨부북분붇불붉붊붐붑붓붕붙붚붜붤붰붸뷔뷕뷘뷜뷩뷰뷴뷸븀븃븅브븍븐블븜븝븟비빅빈빌빎빔빕빗빙빚빛빠빡빤빨빪빰빱빳빴빵빻빼빽뺀뺄뺌뺍뺏뺐뺑뺘뺙뺨뻐뻑뻔뻗뻘뻠뻣뻤뻥뻬뼁뼈뼉뼘뼙뼛뼜뼝뽀뽁뽄뽈뽐뽑뽕뾔뾰뿅뿌뿍뿐뿔뿜뿟뿡쀼쁑쁘쁜쁠쁨쁩삐삑삔삘삠삡삣삥사삭삯산삳살삵삶삼삽삿샀상샅새색샌샐샘샙샛샜생샤샥샨샬샴샵샷샹섀섄섈섐섕서석섞섟선섣설섦섧섬섭섯섰성섶세섹센셀셈셉셋셌셍셔셕션셜셤셥셧셨셩셰셴셸솅소속솎손솔솖솜솝솟송솥솨솩솬솰솽쇄쇈쇌쇔쇗쇘쇠쇤쇨쇰쇱쇳쇼쇽숀숄숌숍숏숑수숙순숟술숨숩숫숭숯숱숲숴쉈쉐쉑쉔쉘쉠쉥쉬쉭쉰쉴쉼쉽쉿슁슈슉슐슘슛슝스슥슨슬슭슴습슷승시식신싣실싫심십싯싱싶싸싹싻싼쌀쌈쌉쌌쌍쌓쌔쌕쌘쌜쌤쌥쌨쌩썅써썩썬썰썲썸썹썼썽쎄쎈쎌쏀쏘쏙쏜쏟쏠쏢쏨쏩쏭쏴쏵쏸쐈쐐쐤쐬쐰쐴쐼쐽쑈쑤쑥쑨쑬쑴쑵쑹쒀쒔쒜쒸쒼쓩쓰쓱쓴쓸쓺쓿씀씁씌씐씔씜씨씩씬씰씸씹씻씽아악안앉않알앍앎앓암압앗았앙앝앞애액앤앨앰앱앳앴앵야약얀얄얇얌얍얏양얕얗얘얜얠얩어억언얹얻얼얽얾엄업없엇었엉엊엌엎에엑엔엘엠엡엣엥여역엮연열엶엷염엽엾엿였영옅옆옇예옌옐옘옙옛옜오옥온올옭옮옰옳옴옵옷옹옻와왁완왈왐왑왓왔왕왜왝왠왬왯왱외왹왼욀욈욉욋욍요욕욘욜욤욥욧용우욱운울욹욺움웁웃웅워웍원월웜웝웠웡웨웩웬웰웸웹웽위윅윈윌윔윕윗윙유육윤율윰윱윳융윷으윽은을읊음읍읏응읒읓읔읕읖읗의읜읠읨읫이익인일읽읾잃임입잇있잉잊잎자작잔잖잗잘잚잠잡잣잤장잦재잭잰잴잼잽잿쟀쟁쟈쟉쟌쟎쟐쟘쟝쟤쟨쟬저적전절젊점접젓정젖제젝젠젤젬젭젯젱져젼졀졈졉졌졍졔조족존졸졺좀좁좃종좆좇좋좌좍좔좝좟좡좨좼좽죄죈죌죔죕죗죙죠죡죤죵주죽준줄줅줆줌줍줏중줘줬줴쥐쥑쥔쥘쥠쥡쥣쥬쥰쥴쥼즈즉즌즐즘즙즛증지직진짇질짊짐집짓징짖짙짚짜짝짠짢짤짧짬짭짯짰짱째짹짼쨀쨈쨉쨋쨌쨍쨔쨘쨩쩌쩍쩐쩔쩜쩝쩟쩠쩡쩨쩽쪄쪘쪼쪽쫀쫄쫌쫍쫏쫑쫓쫘쫙쫠쫬쫴쬈쬐쬔쬘쬠쬡쭁쭈쭉쭌쭐쭘쭙쭝쭤쭸쭹쮜쮸쯔쯤쯧쯩찌찍찐찔찜찝찡찢찧차착찬찮찰참찹찻찼창찾채책챈챌챔챕챗챘챙챠챤챦챨챰챵처척천철첨첩첫첬청체첵첸첼쳄쳅쳇쳉쳐쳔쳤쳬쳰촁초촉촌촐촘촙촛총촤촨촬촹최쵠쵤쵬쵭쵯쵱쵸춈추축춘출춤춥춧충춰췄췌췐취췬췰췸췹췻췽츄츈츌츔츙츠측츤츨츰츱츳층치칙친칟칠칡침칩칫칭카칵칸칼캄캅캇캉캐캑캔캘캠캡캣캤캥캬캭컁커컥컨컫컬컴컵컷컸컹케켁켄켈켐켑켓켕켜켠켤켬켭켯켰켱켸코콕콘콜콤콥콧콩콰콱콴콸쾀쾅쾌쾡쾨쾰쿄쿠쿡쿤쿨쿰쿱쿳쿵쿼퀀퀄퀑퀘퀭퀴퀵퀸퀼큄큅큇큉큐큔큘큠크큭큰클큼큽킁키킥킨킬킴킵킷킹타탁탄탈탉탐탑탓탔탕태택탠탤탬탭탯탰탱탸턍터턱턴털턺텀텁텃텄텅테텍텐텔템텝텟텡텨텬텼톄톈토톡톤톨톰톱톳통톺톼퇀퇘퇴퇸툇툉툐투툭툰툴툼툽툿퉁퉈퉜퉤튀튁튄튈튐튑튕튜튠튤튬튱트특튼튿틀틂틈틉틋틔틘틜틤틥티틱틴틸팀팁팃팅파팍팎판팔팖팜팝팟팠팡팥패팩팬팰팸팹팻팼팽퍄퍅퍼퍽펀펄펌펍펏펐펑페펙펜펠펨펩펫펭펴편펼폄폅폈평폐폘폡폣포폭폰폴폼폽폿퐁퐈퐝푀푄표푠푤푭푯푸푹푼푿풀풂품풉풋풍풔풩퓌퓐퓔퓜퓟퓨퓬퓰퓸퓻퓽프픈플픔픕픗피픽핀필핌핍핏핑하학한할핥함합핫항해핵핸핼햄햅햇했행햐향허헉헌헐헒험헙헛헝헤헥헨헬헴헵헷헹혀혁현혈혐협혓혔형혜혠혤혭호혹혼홀홅홈홉홋홍홑화확환활홧황홰홱홴횃횅회획횐횔횝횟횡효횬횰횹횻후훅훈훌훑훔훗훙훠훤훨훰훵훼훽휀휄휑휘휙휜휠휨휩휫휭휴휵휸휼흄흇흉흐흑흔흖흗흘흙흠흡흣흥흩희흰흴흼흽힁히힉힌힐힘힙힛힝";
    /// <summary>
    /// ValidateInput returns one of these codes. SubmitTeamName maps codes 1 to 3 to the
    /// same-numbered CheckNameText message.
    /// </summary>
    public const int VALID = 0;
    public const int INVALID_LENGTH = 1;
    public const int INVALID_BANNED_WORD = 2;
    public const int INVALID_UNUSABLE_CHAR = 3;

    // === [팀생성] 엠블렘 ===
    private const string EMBLEM_PREFAB_PATH = "Prefabs/TeamCreateEmblem";

    /// <summary>
    /// Shows the name panel only when GameManager says team creation starts from that scene.
    /// Otherwise it goes straight to emblem selection.
    /// </summary>
    void Start()
    {
        SoundManager.Instance.PlaySound(2, 0, 1, false, 0, null);

        // Registers the Kakao user id with the ranking manager before any team data is created.
        FenretoRankingManager.Instance.SetChannelUserId(KakaoManager.Instance.myUserId);

        // FB로 로그인 시 최초로 CreateTeam에 올 때면 바로 엠블렘 입력으로 넘어가는 것으로 간주. 팀창조는 이미 넘어와 있으면 안되는 것으로 간주.
        if (GameManager.Instance.teamCreateStartScene)
        {
            // 최초 팀명 입력을 거쳐서 다시 한 번 팀명 입력으로 오는 경우는 없는 것으로 간주.
            GameManager.Instance.myTeamName = string.Empty;  // 다시 돌아왔을 때 이전에 입력된 내 팀명이 있으니 팀창조 중간에는 내 팀명이 없는 것으로 표시.
            // The name is cleared first so no earlier name appears as the current team name
            // part-way through creation.
            ShowCreateTeamNamePanel();
        }
        else
        {
            ShowSelectEmblemPanel();
        }

        // The card pack effect is made once here under the completion panel, at z -200 and unit
        // scale. It becomes visible whenever that panel is activated.
        GameObject add_bingo_effect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Cardpack_set");
        add_bingo_effect = Instantiate(add_bingo_effect) as GameObject;
        add_bingo_effect.transform.parent = completeCreateTeamPanelObj.transform;
        add_bingo_effect.transform.localPosition = new Vector3(0, 0, -200);
        add_bingo_effect.transform.localScale = Vector3.one;
        add_bingo_effect.transform.localRotation = Quaternion.identity;
    }

    // Update is called once per frame
    void Update()
    {
        if (createTeamNamePanelObj.activeSelf == true)
        {
            // While a name request is pending, edits are not tracked, so the button state set by
            // the reply is not overwritten.
            if (bWaitCreateTeamNameRequest == false)
            {
                int length = createTeamNameInput.text.Length;

                // 입력 string이 바뀌었을 때만 업데이트
                if (checkInputString != createTeamNameInput.text)
                {
                    // Any edit hides the old check message and disables Next. A name approved by
                    // the server cannot be carried forward after it has been changed.
                    checkNameText.ShowText(false);
                    createTeamNameNextButton.isEnabled = false;
                    checkInputString = createTeamNameInput.text;
                }
            }
        }

        if (selectEmblemPanelObj.gameObject.activeSelf == true)
        {
            // Runs every frame while the emblem panel is shown. UpdateEmblemScroll itself returns
            // early unless the first visible emblem has changed.
            UpdateEmblemScroll();
        }

        // 팀 창조 완료 이펙트 중 입력이 들어오면 이펙트 시간을 다 채움.
        if (goToMainLobby == true && waitCompleteEffect >= 0 && Input.GetMouseButtonDown(0))
        {
            // Setting the timer to 0 makes the next time check below pass at once, while the other
            // flags still have to clear.
            waitCompleteEffect = 0.0f;
        }

        // 팀 창조 완료 상태
        if (goToMainLobby == true && waitCompleteEffect >= 0 && waitCompleteEffect < Time.time &&
            waitCardBookInfo == false &&
            allEventRecordInfo == true &&
            waitBingoInfoResult == false &&
            waitSupercupInfoResult == false &&
            waitRegisterRankingResult == false &&
            waitLiveBattleInfo == true &&
            waitChattingCache == false &&
            waitScoutInfoResult == false &&
            waitTimeBoxInfo == true &&
            waitAdvBanner == true)
        {
            // Cleared first so the lobby is entered only once, even though the other conditions
            // stay true on later frames.
            goToMainLobby = false;

            // When the config says not to show tutorials, every tutorial is marked skipped before
            // the lobby loads.
            if (GameManager.Instance.configShowTutorial == false)
            {
                TutorialManager.Instance.SkipAllTutorial();
            }

            GameManager.Instance.isNewUser = false;

            GameManager.Instance.EnterToMainLobby();
        }
    }

    public void ShowCreateTeamNamePanel()
    {
        topImageObj.SetActive(true);
        bottomImageObj.SetActive(true);

        createTeamNamePanelObj.SetActive(true);
        selectEmblemPanelObj.SetActive(false);
        selectUniformPanelObj.SetActive(false);
        cardPackPanelObj.SetActive(false);
        selectCoachAndPlayerPanel.SetActive(false);

        // The text is cleared before the validator is assigned, so the empty start text is never
        // passed through the validator.
        createTeamNameInput.text = string.Empty;

        // From here on every typed character goes through NameInputValidator. That function limits
        // the field to 8 characters and uppercases a to z as the player types.
        createTeamNameInput.validator = NameInputValidator;
        createTeamNameInput.defaultText = GameManager.Instance.GetLocalizationSystemTxt(305);

        createTeamNameNextButton.isEnabled = false;

        checkNameText.ShowText(false);
    }

    public void ShowSelectEmblemPanel()
    {
        // 생성 처리하고 있던 엠블럼이 목록에서 빠지는 문제 수정.
        emblemList.Clear();
        // Only emblems whose create field is 0 are listed. The list is rebuilt each time the panel
        // opens, so it matches the current emblemMap.
        foreach (var kv in GameManager.Instance.emblemMap)
        {
            GameManager.Emblem emblem = kv.Value as GameManager.Emblem;
            if (emblem.create == 0)
            {
                emblemList.Add(emblem);
            }
        }

        // The wrapped scroll index is never negative, so -1 makes the UpdateEmblemScroll call
        // below redraw all seven slots.
        emblemScrollIndex = -1;
        emblemScrollBaseX = emblemDraggablePanel.transform.localPosition.x;
        emblemTotalWidth = emblemList.Count * emblemOffsetX;
        // The collider is twice the list's total width. With 10 emblems that is 10 × 250 × 2 =
        // 5000 units.
        emblemScrollBoxCollider.size = new Vector3(emblemTotalWidth * 2, emblemScrollBoxCollider.size.y, emblemScrollBoxCollider.size.z);

        // Before this call, emblemList must hold at least one emblem. With a Count of 0 the wrap
        // loops in UpdateEmblemScroll add or subtract zero and never finish.
        UpdateEmblemScroll();

        topImageObj.SetActive(true);
        bottomImageObj.SetActive(true);

        createTeamNamePanelObj.SetActive(false);
        selectEmblemPanelObj.SetActive(true);
        selectUniformPanelObj.SetActive(false);
        cardPackPanelObj.SetActive(false);
        selectCoachAndPlayerPanel.SetActive(false);

        // Next stays disabled until UICenterOnChild finishes centering an emblem and calls
        // EmblemInBox.
        emblemNextButton.isEnabled = false;

        UICenterOnChild centeronChild = emblemScrollBoxCollider.GetComponent<UICenterOnChild>();
        centeronChild.onFinished = EmblemInBox;
        centeronChild.Recenter();

        GameObject effectObj = Resource.Load<GameObject>(SELECT_EMBLEM_EFFECT_PREFAB_PATH);
        // A new effect instance is added each time the panel opens, as a child of the emblem
        // panel.
        GameObject effect = NGUITools.AddChild(selectEmblemPanelObj, effectObj);
    }

    public void ShowSelectUniformPanel()
    {
        topImageObj.SetActive(true);
        bottomImageObj.SetActive(true);

        createTeamNamePanelObj.SetActive(false);
        selectEmblemPanelObj.SetActive(false);
        selectUniformPanelObj.SetActive(true);
        cardPackPanelObj.SetActive(false);
        selectCoachAndPlayerPanel.SetActive(false);

        GameObject effectObj = Resource.Load<GameObject>(SELECT_UNIFORM_EFFECT_PREFAB_PATH);
        GameObject effect = NGUITools.AddChild(selectUniformPanelObj, effectObj);
    }

    public void ShowCardPackPanel()
    {
        // Unlike the other panels, the card pack view hides the top and bottom frame images. It
        // also keeps the coach and player panel active, with every card panel deactivated.
        topImageObj.SetActive(false);
        bottomImageObj.SetActive(false);

        createTeamNamePanelObj.SetActive(false);
        selectEmblemPanelObj.SetActive(false);
        selectUniformPanelObj.SetActive(false);
        cardPackPanelObj.SetActive(true);
        selectCoachAndPlayerPanel.SetActive(true);

        completeCreateTeamPanelObj.SetActive(false);

        selectCoachAndPlayerComp.DeactiveteAllCardPanel();
    }

    public void ShowCoachAndPlayerPanel()
    {
        topImageObj.SetActive(true);
        bottomImageObj.SetActive(true);

        createTeamNamePanelObj.SetActive(false);
        selectEmblemPanelObj.SetActive(false);
        selectUniformPanelObj.SetActive(false);
        cardPackPanelObj.SetActive(false);
        selectCoachAndPlayerPanel.SetActive(true);

        completeCreateTeamPanelObj.SetActive(false);

        // Passes the uniform picked on the previous panel, so the coach and player cards show that
        // uniform.
        selectCoachAndPlayerComp.SetUniformCard(selectUniformComp.GetSelectedUniforIndex());
    }

    public void ShowCompleteEffect()
    {
        completeCreateTeamPanelObj.SetActive(true);

        SoundManager.Instance.PlaySound(1007, 0, 1, false, 0, null);

        // The effect must run for at least 3 seconds unless a click shortens it in Update. Lobby
        // entry also waits for all the network flags.
        waitCompleteEffect = Time.time + 3.0f;
    }

    /// <summary>
    /// Runs for each typed character. Returning '\0' rejects the character, which happens once the
    /// text already holds 8 characters. Lowercase a to z is uppercased; for example, 'k' becomes
    /// 'k' - 'a' + 'A' = 'K'. Digits, A to Z and every other character, including Arabic, pass
    /// through unchanged. Final character checks happen later in ValidateInput.
    /// </summary>
    private char NameInputValidator(string currentText, char nextChar)
    {
        char retChar = '\0';

        if (currentText.Length < 8)
        {
            if ('0' <= nextChar && nextChar <= '9')
            {
                retChar = nextChar;
            }
            else if ('a' <= nextChar && nextChar <= 'z')
            {
                retChar = (char) (nextChar - 'a' + 'A');
            }
            else if ('A' <= nextChar && nextChar <= 'Z')
            {
                retChar = nextChar;
            }
            else
            {
                // 아랍어도 입력 받음
                retChar = nextChar;
            }
        }

        return retChar;
    }

    /// <summary>
    /// Runs the checks in a fixed order: length, then banned substrings, then banned exact words,
    /// then each character. The first failing check decides the code. For example, "A" returns
    /// INVALID_LENGTH even if it also matched a filter.
    /// </summary>
    private int ValidateInput(string inputString)
    {
        // 길이
        if (inputString.Length < 2 || inputString.Length > 8)
        {
            return INVALID_LENGTH;
        }

        // 금칙어 - 부분 일치
        foreach (var item in GameManager.Instance.nicknameFilterList)
        {
            // A filter of type 1 rejects the name if the filter text appears anywhere in it.
            // SubmitTeamName passes the name lowercased, so this match only works against
            // lowercase filter text.
            GameManager.NicknameFilterTable filter = item as GameManager.NicknameFilterTable;
            if (filter.type == 1 && inputString.Contains(filter.filterText))
            {
                return INVALID_BANNED_WORD;
            }
        }

        // 금칙어 - 완전 일치
        foreach (var item in GameManager.Instance.nicknameFilterList)
        {
            // A filter of type 0 rejects the name only if the whole lowercased name equals the
            // filter text.
            GameManager.NicknameFilterTable filter = item as GameManager.NicknameFilterTable;
            if (filter.type == 0 && inputString.Equals(filter.filterText))
            {
                return INVALID_BANNED_WORD;
            }
        }

        // 영문, 숫자, 한글만 허용
        foreach (char ch in inputString)
        {
            if (false == ValidateChar(ch))
            {
                return INVALID_UNUSABLE_CHAR;
            }
        }

        return VALID;
    }

    /// <summary>
    /// Accepts ASCII digits and letters without further checks. Hangul jamo from four Unicode
    /// blocks is accepted only if the input label's dynamic font has a glyph for it. Complete
    /// syllables in U+AC00 to U+D7AF must also appear in KS_X_1001_CHARACTERS. Every other
    /// character returns false.
    /// </summary>
    private bool ValidateChar(char c)
    {
        bool isValid = false;
        if ('0' <= c && c <= '9')  // 숫자
        {
            isValid = true;
        }
        else if ('a' <= c && c <= 'z')  // 영문
        {
            isValid = true;
        }
        else if ('A' <= c && c <= 'Z')  // 영문
        {
            isValid = true;
        }
        else if ((0x1100 <= c && c <= 0x11ff) ||    // 조합형 한글 자모
            (0x3130 <= c && c <= 0x318f) ||         // 호환용 한글 자모
            (0xa960 <= c && c <= 0xa97f) ||         // 한글 자모 확장 A
            (0xd7b0 <= c && c <= 0xd7ff))           // 한글 자모 확장 B
        {
            if (createTeamNameInput.label.font.dynamicFont.HasCharacter(c))
            {
                isValid = true;
            }
        }
        else if (0xac00 <= c && c <= 0xd7af)    // 완성형 한글 음절
        {
            // IndexOf returns -1 for an unlisted syllable, so the 0 <= test fails before the font
            // lookup runs.
            if (0 <= KS_X_1001_CHARACTERS.IndexOf(c) && createTeamNameInput.label.font.dynamicFont.HasCharacter(c))
            {
                // 코드 ㄱ-ㅎ(3131-314E) + 조합형 한글, 입력 필드 폰트에서 해당 글자를 갖고있지 않으면 제외.
                isValid = true;
            }
        }

        return isValid;
    }

    public void SubmitTeamName()
    {
        // Ignores new submits while a check or create request is pending.
        if (bWaitCreateTeamNameRequest == true)
        {
            return;
        }

        string inputTeamName = createTeamNameInput.text;
        // Validates the lowercased text, but the uppercased text is what gets sent and stored
        // below.
        int validateResult = ValidateInput(inputTeamName.ToLower());
        if (VALID != validateResult)
        {
            switch (validateResult)
            {
                case INVALID_LENGTH:
                    {
                        checkNameText.UpdateText(1);

                        // 효과음 없음.
                    }
                    break;
                case INVALID_BANNED_WORD:
                    {
                        checkNameText.UpdateText(2);

                        // 효과음 없음.
                    }
                    break;
                case INVALID_UNUSABLE_CHAR:
                    {
                        checkNameText.UpdateText(3);

                        // 효과음 없음.
                    }
                    break;
            }

            return;
        }

        inputTeamName = inputTeamName.ToUpper();

        createTeamNameNextButton.isEnabled = false;

        bWaitCreateTeamNameRequest = true;

        // The name is stored before the server replies. ClickCreateTeamNameButton later creates
        // whatever name is stored here.
        GameManager.Instance.myTeamName = inputTeamName;
        NetManager.Instance.CheckTeamNameRequest(NetCheckTeamNameResult, inputTeamName);
    }

    /// <summary>
    /// Success re-enables Next, so ClickCreateTeamNameButton can create the name. On failure,
    /// server code 2 shows message 0 (name in use), 3 shows message 2 (banned word) and 4 shows
    /// message 1 (length). Any other code shows no message. Both paths clear the pending flag.
    /// </summary>
    public void NetCheckTeamNameResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            checkNameText.ShowText(false);

            createTeamNameNextButton.isEnabled = true;

            bWaitCreateTeamNameRequest = false;
        }
        else
        {
            createTeamNameNextButton.isEnabled = false;

            bWaitCreateTeamNameRequest = false;
            SoundManager.Instance.PlaySound(1006, 0, 1, false, 0, null);

            // 팀생성 금칙어 문자조합 추가 팀명 요건수정 서버작업 완료
            if (resultValue == 2)
            {
                checkNameText.UpdateText(0); // "이미 사용중인 팀 이름입니다"
                SoundManager.Instance.PlaySound(1006, 0, 1, false, 0, null);
            }
            else if (resultValue == 3)
            {
                checkNameText.UpdateText(2); // "사용할 수 없는 단어가 포함되어 있습니다."
            }
            else if (resultValue == 4)
            {
                checkNameText.UpdateText(1);  //2글자 미만 or 8초과
                SoundManager.Instance.PlaySound(1006, 0, 1, false, 0, null);
            }
        }
    }

    /// <summary>
    /// Wraps SubmitTeamName with no arguments and no return value.
    /// </summary>
    void CheckAvailability()
    {
        SubmitTeamName();
    }

    /// <summary>
    /// Creates the name stored by SubmitTeamName. The pending flag stays set on success, because
    /// the emblem panel replaces the name panel and Update then stops checking the input.
    /// </summary>
    void ClickCreateTeamNameButton()
    {
        if (bWaitCreateTeamNameRequest == true)
        {
            return;
        }

        bWaitCreateTeamNameRequest = true;
        NetManager.Instance.CreateTeamNameRequest(NetCreateTeamNameResult, GameManager.Instance.myTeamName);
    }

    /// <summary>
    /// On success, it logs the join and moves to emblem selection. On failure, it maps server codes
    /// 2, 3 and 4 to messages just as NetCheckTeamNameResult does, and clears the pending flag so
    /// the player can retry.
    /// </summary>
    public void NetCreateTeamNameResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            FenretoLogManager.Instance.Join();
            ShowSelectEmblemPanel();
        }
        else
        {
            createTeamNameNextButton.isEnabled = false;

            bWaitCreateTeamNameRequest = false;
            SoundManager.Instance.PlaySound(1006, 0, 1, false, 0, null);

            // 팀생성 금칙어 문자조합 추가 팀명 요건수정 서버작업 완료
            if (resultValue == 2)
            {
                checkNameText.UpdateText(0); // "이미 사용중인 팀 이름입니다"
                SoundManager.Instance.PlaySound(1006, 0, 1, false, 0, null);
            }
            else if (resultValue == 3)
            {
                checkNameText.UpdateText(2); // "사용할 수 없는 단어가 포함되어 있습니다."
            }
            else if (resultValue == 4)
            {
                checkNameText.UpdateText(1);  //2글자 미만 or 8초과
                SoundManager.Instance.PlaySound(1006, 0, 1, false, 0, null);
            }
        }
    }

    // === [팀생성] 엠블렘 ===
    void LoadEmblemPrefab()
    {
        GameObject emblemPrefab = Resource.Load<GameObject>(EMBLEM_PREFAB_PATH);
        GameObject emblemScrollBox = emblemScrollBoxCollider.gameObject;

        for (int i = 0; i < 7; ++i)
        {
            GameObject emblem = NGUITools.AddChild(emblemScrollBox, emblemPrefab);            
        }
    }
    /// <summary>
    /// The centering component calls this when it finishes (hooked up in ShowSelectEmblemPanel), so
    /// Next only works once an emblem sits in the box.
    /// </summary>
    void EmblemInBox()
    {
        emblemNextButton.isEnabled = true;
    }
    /// <summary>
    /// Disables Next again until the next centering finish calls EmblemInBox.
    /// </summary>
    void EmblemOnDrag()
    {
        emblemNextButton.isEnabled = false;
    }
    /// <summary>
    /// Picks the slot whose panel x plus slot local x is nearest 0; on a tie the earlier slot wins.
    /// It then turns that slot into a list index: emblemScrollIndex plus the slot number, wrapped.
    /// For example, with 5 emblems, emblemScrollIndex 4 and slot 3 nearest, 4 + 3 = 7 wraps to 2.
    /// </summary>
    void ClickEmblemNextButton()
    {
        // 선택한 엠블렘
        int minIndex = -1;
        float minValue = 0f;
        float basePosX = emblemDraggablePanel.transform.localPosition.x;
        for (int i = 0; i < emblemParentObj.Length; ++i)
        {
            float value = basePosX + emblemParentObj[i].transform.localPosition.x;
            if (minIndex < 0)
            {
                minIndex = i;
                minValue = value;
            }
            else
            {
                if (Mathf.Abs(value) < Mathf.Abs(minValue))
                {
                    minValue = value;
                    minIndex = i;
                }
            }
        }
        // Slot i always shows the list entry at first-visible index plus i, so adding the stored
        // index recovers the list position.
        minIndex += emblemScrollIndex;
        while (minIndex < 0)
        {
            minIndex += emblemList.Count;
        }
        while (minIndex >= emblemList.Count)
        {
            minIndex -= emblemList.Count;
        }
        GameManager.Emblem selectEmblem = emblemList[minIndex];
        selectEmblemIndex = selectEmblem.index;

        Debug.Log(string.Format("선택 엠블렘 - {0}({1})", selectEmblem.name, selectEmblem.index));

        ShowSelectUniformPanel();
    }
    /// <summary>
    /// Turns the panel's drag distance into an emblem offset. For example, a panel moved 500 units
    /// left of emblemScrollBaseX gives scrollValue 2. Slots are then laid out starting from
    /// floor(scrollValue) in list order, with every index wrapped by Count in both directions.
    /// </summary>
    private void UpdateEmblemScroll()
    {
        Vector3 basePos = emblemDraggablePanel.transform.localPosition;
        Vector3 emblemPos = emblemParentObj[0].transform.localPosition;
        emblemPos.x = -515f;
        float offsetValue = emblemScrollBaseX - basePos.x;
        float scrollValue = offsetValue / emblemOffsetX;

        // 설명 텍스트
        int descriptionIndex = Mathf.RoundToInt(scrollValue + 2);
        while (descriptionIndex < 0)
        {
            descriptionIndex += emblemList.Count;
        }
        while (descriptionIndex >= emblemList.Count)
        {
            descriptionIndex -= emblemList.Count;
        }
        emblemDescriptionLabel.text = emblemList[descriptionIndex].explain;
        emblemHometown.text = emblemList[descriptionIndex].hometown;

        // 엠블렘 엘리먼트
        int newIndex = Mathf.FloorToInt(scrollValue);
        int scrollIndex = newIndex;
        while (scrollIndex < 0)
        {
            scrollIndex += emblemList.Count;
        }
        while (scrollIndex >= emblemList.Count)
        {
            scrollIndex -= emblemList.Count;
        }
        // Redraws only when the first visible entry changes, which is once every 250 units of
        // drag.
        if (scrollIndex == emblemScrollIndex)
        {
            // 변경 사항 없음.
            return;
        }
        emblemScrollIndex = scrollIndex;

        for (int i = 0; i < 7; ++i)
        {
            emblemParentObj[i].SetActive(true);
            // Places slot i at -515 + (newIndex + i) × 250 on x; y and z are kept from slot 0. For
            // example, newIndex 2 puts slot 0 at -15 and slot 6 at 1485.
            emblemParentObj[i].transform.localPosition = new Vector3(emblemPos.x + (newIndex + i) * emblemOffsetX, emblemPos.y, emblemPos.z);
            int emblemIndex = i + newIndex;
            while (emblemIndex < 0)
            {
                emblemIndex += emblemList.Count;
            }
            while (emblemIndex >= emblemList.Count)
            {
                emblemIndex -= emblemList.Count;
            }
            GameManager.Emblem emblem = emblemList[emblemIndex];
            // The sprite name is built as "emblem_" followed by the emblem's sprite_number.
            emblemSprite[i].spriteName = "emblem_" + emblem.sprite_number;
            emblemName[i].text = emblem.name;
        }
    }

    void ClickSelectUniformNextButton()
    {
        ShowCardPackPanel();
    }

    void ClickCreateTeamButton()
    {
        // Opens the confirm popup. The request is sent only from ClickCreateTeamOkButton.
        popupButtons[0].SetActive(true);
        popupButtons[1].SetActive(true);

        popupPanel2Obj.SetActive(true);
    }

    /// <summary>
    /// The pending flag blocks repeat requests. The create and change buttons and the selection
    /// component are locked before sending, so the squad cannot change while the request is in
    /// flight.
    /// </summary>
    void ClickCreateTeamOkButton()
    {
        if (bWaitCreateTeamRequest == false)
        {
            bWaitCreateTeamRequest = true;

            createTeamButton.isEnabled = false;
            changeTeamPlayerButton.isEnabled = false;

            selectCoachAndPlayerComp.bBlocked = true;

            TeamOrganization = GameManager.Instance.GetOrganizationChart(selectCoachAndPlayerComp.FormationIndex, selectCoachAndPlayerComp.myPlayerCardIndexPositionOrder);
            // The team power comes back as a string, and int.Parse below throws if it is not a
            // whole number.
            string teamPower = GameManager.Instance.GetCurrentTeamPowerForTeamCreate(selectCoachAndPlayerComp.myPlayerCardIndexPositionOrder, selectCoachAndPlayerComp.ManagerData.index, GameManager.Instance.myDefaultUniformDeckCode.v, selectCoachAndPlayerComp.ManagerData.formation_1);
            NetManager.Instance.CreateTeamRequest(NetCreateTeamResult, selectCoachAndPlayerComp.ManagerCardIndex, GameManager.Instance.myDefaultUniformDeckCode.v, selectCoachAndPlayerComp.myPlayerCardIndexPositionOrder,
                selectCoachAndPlayerComp.ExtraPlayerCardIndex, selectEmblemIndex, TeamOrganization, int.Parse(teamPower));
        }
    }

    /// <summary>
    /// On success, it starts the completion effect, closes the popup and asks for team info. The
    /// pending flag is cleared on either result, but on failure the buttons disabled in
    /// ClickCreateTeamOkButton stay disabled.
    /// </summary>
    public void NetCreateTeamResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            ShowCompleteEffect();

            popupPanel2Obj.SetActive(false);
            NetManager.Instance.MyTeamInfoRequest(NetMyInfoResult);
        }

        bWaitCreateTeamRequest = false;
    }

    void ClickCreateTeamCancelButton()
    {
        popupPanel2Obj.SetActive(false);
    }

    /// <summary>
    /// Clears the friend map and list before asking for friend data again. It then sends several
    /// requests at once, each setting its wait flag just before it is sent. Replies can arrive in
    /// any order; Update only moves on once every flag is at the value it checks for.
    /// </summary>
    public void NetMyInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            GameManager.Instance.myFriendMap.Clear();    
            GameManager.Instance.myFriendList.Clear();

            NetManager.Instance.FriendInfoRequest(NetMyFriendInfoResult);

            // While this stays true, NetMyMissionInfoResult does not set goToMainLobby.
            bWaitPCIDRequest = true;
            NetManager.Instance.PCIDRequest(PCIDResult);

            // 팀생성 할 때는 팀 카드북으로 초기화. 실제 팀 카드북은 존재하지 않음.
            waitCardBookInfo = true;
            GameManager.Instance.SyncOwnershipCardCodeListOnlyOnceCtoS(NetCardBookListSyncResult);

            // These flags are reset to false and only a successful reply sets them to true. A
            // failed reply leaves them false and keeps the lobby gate closed.
            allEventRecordInfo = false;
            NetManager.Instance.AllEventRecordRequest(NetAllEventRecordResult);

            waitRegisterRankingResult = true;
            NetManager.Instance.RegisterRankingRequest(NetRegisterRankingResult, true, true);

            waitSupercupInfoResult = true;
            NetManager.Instance.SupercupInfoRequest(NetSupercupInfoResult);

            waitScoutInfoResult = true;
            NetManager.Instance.ScoutInfo(NetScoutInfoResult);

            waitTimeBoxInfo = false;
            NetManager.Instance.TimeBoxInfo_Request(NetTimeBoxInfoResult);

            waitAdvBanner = false;
            NetManager.Instance.AdvBanner_Request(NetAdvBannerResult);
        }
    }

    /// <summary>
    /// Only a successful reply sets the flag that Update needs to be true.
    /// </summary>
    void NetTimeBoxInfoResult(bool bSuccess, int resultValue)
    {
        if ( bSuccess )
        {
            waitTimeBoxInfo = true;
        }
    }

    void NetAdvBannerResult(bool bSuccess, int resultValue)
    {
        if ( bSuccess )
        {
            waitAdvBanner = true;
        }
    }

    /// <summary>
    /// Clears the flag whatever the result, so a failed registration does not block lobby entry.
    /// The supercup and bingo handlers below work the same way.
    /// </summary>
    void NetRegisterRankingResult(bool bSuccess, int resultValue)
    {
        Debug.Log($"register ranking - {bSuccess}");
        waitRegisterRankingResult = false;
    }

    void NetSupercupInfoResult(bool bSuccess, int resultValue)
    {
        Debug.Log($"receiving supercup info - {bSuccess}");
        waitSupercupInfoResult = false;
    }

    void NetBingoInfoResult(bool bSuccess, int resultValue)
    {
        Debug.Log($"receiving bingo info - {bSuccess}");
        waitBingoInfoResult = false;
    }

    public void NetAllEventRecordResult(bool bSuccess, int resultValue)
    {
        if ( bSuccess )
        {
            allEventRecordInfo = true;
        }
    }

    /// <summary>
    /// Both branches clear the flag. A failure is only logged with its result code, and the flow
    /// still moves on to the lobby.
    /// </summary>
    public void NetCardBookListSyncResult(bool bSuccess, int resultValue)
    {
        if ( bSuccess ) 
        {
            waitCardBookInfo = false;
        }
        else
        {
            Debug.LogError(string.Format($"카드 일람 정보를 가져오지 못함: {resultValue}"));
            waitCardBookInfo = false;
        }
    }

    /// <summary>
    /// Like the card book handler, it clears the flag on either result and logs the code on
    /// failure.
    /// </summary>
    public void NetScoutInfoResult(bool bSuccess, int resultValue)
    {
        if ( bSuccess )
        {
            waitScoutInfoResult = false;
        }
        else
        {
            Debug.LogError(string.Format($"이적 시장 정보를 가져오지 못함: {resultValue}"));
            waitScoutInfoResult = false;
        }
    }
    /// <summary>
    /// Only a successful reply clears the PCID wait. That must happen before the mission info reply
    /// arrives, or lobby entry is never allowed.
    /// </summary>
    public void PCIDResult(bool bSuccess, int retValue)
    {
        if ( bSuccess == true )
        {
            // PCID를 받았을 때 함수를 호출 하도록 (NotJoinFriendInfoResult에서 사용).
            bWaitPCIDRequest = false;
            FenretoLogManager.Instance.Login();
        }
    }

    /// <summary>
    /// Second step of the friend chain: result 1 requests info on friends who have not joined. Any
    /// other successful result only logs.
    /// </summary>
    public void NetMyFriendInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            if ( resultValue == 1 )
            {
                NetManager.Instance.NotJoinFriendInfoRequest(NetMyNotInstallFriendInfoResult);
            }
            else
            {
                Debug.Log("error7");
            }
        }
    }

    /// <summary>
    /// Result 1 asks for mission info and the chatting cache. It sets waitLiveBattleInfo to true
    /// here, which is the value Update needs, and waitChattingCache waits for its own reply.
    /// </summary>
    public void NetMyNotInstallFriendInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            if (resultValue == 1)
            {
                NetManager.Instance.MissionInfoRequest(NetMyMissionInfoResult);

                waitLiveBattleInfo = true;
                waitChattingCache = true;
                NetManager.Instance.RegisterChattingCacheRequest(NetRegisterChattingCacheResult);
            }
            else
            {
                Debug.Log("error7");
            }
        }
    }

    /// <summary>
    /// Last step of the friend chain. It opens the lobby gate only if PCID has already arrived;
    /// otherwise goToMainLobby stays false.
    /// </summary>
    public void NetMyMissionInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            if ( bWaitPCIDRequest == false ) // PCID를 받은 상태여야 진입 가능하도록.
            {
                goToMainLobby = true;
            }
        }
    }

    void NetLiveBattleInfoResult(bool bSuccess, int resultValue)
    {
        if ( bSuccess == true )
        {
            waitLiveBattleInfo = true;
        }
    }

    /// <summary>
    /// Clears the chatting wait whatever the result, so a failed cache registration does not block
    /// lobby entry.
    /// </summary>
    void NetRegisterChattingCacheResult(bool bSuccess, int resultValue)
    {
        if ( bSuccess == true )
        {
            // 단체 채팅방 정보는 없다. LeagueType에 따른 채팅방 객체 유지 및 일대일 채팅 유저 객체를 관리한다.
        }

        waitChattingCache = false;
    }

    public void PopupButtonDown()
    {
    }
}
