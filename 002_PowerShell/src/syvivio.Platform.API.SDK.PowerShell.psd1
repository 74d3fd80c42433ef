@{
    RootModule        = 'syvivio.Platform.API.SDK.PowerShell.dll'
    ModuleVersion     = '1.0.0'
    GUID              = '6f4f3c1e-2b7a-4d55-9a43-0c8f5e2d9b17'
    CompanyName       = 'Syvivio'
    Description       = 'PowerShell cmdlets for the Syvivio BSS platform API.'
    PowerShellVersion = '7.6'
    CmdletsToExport   = @('Set-IwcProfile', 'Use-IwcProfile', 'Get-IwcAccount', 'Get-IwcAccountById', 'New-EvvimexAccount', 'Get-EvvimexCommand', 'Get-EvvimexVersion', 'Get-EvvimexToolDocumentation')
}
